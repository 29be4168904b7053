/// <summary>
/// Indexes into CustomSoundManager's songs.
/// </summary>
public enum CustomSongEntry
{
}
