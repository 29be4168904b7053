/// <summary>
/// Indexes into CustomSoundManager.sounds.
/// </summary>
public enum CustomSoundEntry
{
    BUTTON = 0,
    BUTTON_LOCKED = 1,
    RUBY_COLLECT = 2
}
