/// <summary>
/// Declares a GUI strategy that can be enabled, drawn, updated, disabled and queried.
/// </summary>
interface IGUIStrategy
{
	void Enable();
	void Draw();
	void Update();
	void Disable();

	bool isEnabled();
}
