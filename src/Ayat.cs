/// <summary>
/// One entry of Surat.ayats, with its arab and latin strings filled in from the surah's XML.
/// </summary>
public class Ayat
{
    public string arab;
    public string latin;
}
