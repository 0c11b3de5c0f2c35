/// <summary>
/// Base-derived manager implementing IManager, with empty Start and Update hooks.
/// </summary>
public class Manager : Base, IManager { 
	public Manager() {
	}
	private void Start() {
	}
	private void Update() {
	}
}
