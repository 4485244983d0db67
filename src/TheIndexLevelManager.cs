/*
 * Static world and level indices that TheLevel.Awake and the data path lookups read.
 */
using UnityEngine;

public class TheIndexLevelManager : MonoBehaviour
{
	public static int INDEX_LEVEL;

	public static int INDEX_WORKD = 0;

}
