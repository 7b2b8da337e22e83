/// <summary>
/// Singleton for plain classes: Instance is made on first use.
/// </summary>
public class SingletonForScripts<T> where T : class, new()
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = new T ();
			}
			return instance;
		}
	}
}
