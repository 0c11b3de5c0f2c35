/// <summary>
/// Holds a notification's name, optional body and optional type. The name is fixed at construction,
/// while the body and type can be changed later. The shorter constructors leave the body and type
/// null, and ToString prints each null value as the text null.
/// </summary>
public class Message : IMessage { 
	private string m_name;
	private string m_type;
	private object m_body;
	public Message(string name) : this(name, (object)null, (string)null) {
	}
	public Message(string name, object body) : this(name, body, (string)null) {
	}
	public Message(string name, object body, string type) {
		m_name = name;
		m_body = body;
		m_type = type;
	}
	public override string ToString() {
		string result = "Notification Name: " + Name;
		result = result + "\nBody:" + (Body == null ? "null" : Body.ToString());
		result = result + "\nType:" + (Type == null ? "null" : Type);
		return result;
	}
	public virtual string Name {
		get {
			return m_name;
		}
	}
	public virtual object Body {
		get {
			return m_body;
		}
		set {
			m_body = value;
		}
	}
	public virtual string Type {
		get {
			return m_type;
		}
		set {
			m_type = value;
		}
	}
}
