/// <summary>
/// A saved per-surat record holding one star value.
/// </summary>
public class SuratData
{
    public int star;
}
