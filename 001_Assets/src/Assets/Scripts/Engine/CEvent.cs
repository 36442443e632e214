/// <summary>
/// Carries the optional payload that EventDispatcherBase hands to Action&lt;CEvent&gt; handlers.
/// </summary>
public class CEvent
{
	public object data;

	public CEvent(object data)
	{
		this.data = data;
	}
}
