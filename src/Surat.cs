using System.IO;
using System.Linq;
using System.Xml.Serialization;

public class Surat
{
    public Ayat[] ayats;

    public static Surat LoadSurat (string path)
    {
        using (Stream stream = BetterStreamingAssets.OpenRead(path))
        {
            return (Surat)new XmlSerializer(typeof(Surat)).Deserialize(stream);
        }
    }

    public static SuratName[] GetAllSuratName ()
    {
        return BetterStreamingAssets.ReadAllLines("Quran XML/surat.txt")
            .Select((name, i) => new SuratName { name = name, filename = (i + 1).ToString("D3") + ".xml" }).ToArray();
    }
}
