/// <summary>
/// Interface whose PlaySound has an empty default body, so implementers need not override it.
/// </summary>
public interface IPlaySoundOnIteract
{
    public void PlaySound()
    {
    }
}
