/// <summary>
/// Declares a single method that sends a string message.
/// </summary>
public interface IMessageEmitter {
	void Send (string message);
}
