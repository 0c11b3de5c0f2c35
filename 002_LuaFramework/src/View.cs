/// <summary>
/// View base whose virtual OnMessage ignores messages unless a subclass overrides it.
/// </summary>
public class View : Base, IView { 
	public View() {
	}
	public virtual void OnMessage(IMessage message) {
	}
}
