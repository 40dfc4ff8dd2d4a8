// Stands in for the Android plug-in's SA.Common.Pattern namespace: the Singleton base that gives
// GooglePlayConnection and GooglePlayManager their Instance.
namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = new T();
				return instance;
			}
		}
	}
}
