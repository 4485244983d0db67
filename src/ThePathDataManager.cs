/*
 * Maps a zero-based world index to one-based paths: a Resources level asset and a user XML file
 * under persistentDataPath.
 */
using UnityEngine;

public class ThePathDataManager : MonoBehaviour {

	public static string GetPathWorld(int _indexOfWorld)
	{
		return "Data/GameData/World_" + (_indexOfWorld + 1);
	}
	public static string GetPath_UserData(int _indexOfWorld)
	{
		return Application.persistentDataPath+"/" + "UserData_" +  (_indexOfWorld+1) + ".xml";
	}
}
