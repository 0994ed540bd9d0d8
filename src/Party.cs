/// <summary>
/// The receiver of a Unit's click when the Unit has an owner instead of a renderer.
/// </summary>
public interface Party
{
	void Engage();
}
