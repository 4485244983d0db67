/*
 * On Awake, writes each bundled TextAsset to persistentDataPath as its name plus ".xml", then sets
 * m_bLoadDataDone so other code can check the copy finished.
 */
using UnityEngine;

public class InitDataToSDAndroid : MonoBehaviour {

    public static InitDataToSDAndroid Instance;
    public TextAsset[] m_data = new TextAsset[6];
    public bool m_bLoadDataDone; 

    void Awake()
    {
        Instance = this;
        Init();
    }


	void Init () {
        for (int i = 0; i < m_data.Length; i++)
        {
            // An existing file is never overwritten.
            if(!System.IO.File.Exists(Application.persistentDataPath+"/" + m_data[i].name+".xml"))
            {
                string data = m_data[i].text;
                System.IO.File.WriteAllText(Application.persistentDataPath+ "/" + m_data[i].name+ ".xml", data);
            }
        }
        m_bLoadDataDone = true;
	
	}

}
