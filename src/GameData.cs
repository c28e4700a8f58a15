/// <summary>
/// Saved state: per-surah data, which QuizManager indexes by suratID minus one, plus a play count
/// and a reminder flag.
/// </summary>
public class GameData
{
    public SuratData[] suratDatas;
    public int playingCount;
    public bool skipReminder;
}
