/*
 * Keeps one GameData in memory and reads or writes it as XML in save.xml under the persistent data
 * path. LoadGameData must run before currentData is used. With no save file, it starts with 114
 * empty SuratData entries, one per surat.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    public GameData currentData;

    XmlSerializer serializer = new XmlSerializer(typeof(GameData));

    public void LoadGameData ()
    {
        string path = Application.persistentDataPath + "/save.xml";
        currentData = File.Exists(path)
            ? (GameData)serializer.Deserialize(new StringReader(File.ReadAllText(path)))
            : new GameData { suratDatas = Enumerable.Range(0, 114).Select(i => new SuratData()).ToArray() };
    }

    public void SaveGameData ()
    {
        StringWriter writer = new StringWriter();
        serializer.Serialize(writer, currentData);
        File.WriteAllText(Application.persistentDataPath + "/save.xml", writer.ToString());
    }
}
