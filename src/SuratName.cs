/// <summary>
/// Pairs a line of surat.txt with its numbered XML file name, as built by Surat.GetAllSuratName.
/// </summary>
public class SuratName
{
    public string name;
    public string filename;
}
