/// <summary>
/// The empty result that LoadedImage.CreateEmptyResult hands out. It carries no data.
/// </summary>
public class ProfileHolder
{
}
