using Android.OS;
using Android.Views;
using Android.Widget;

namespace NorveLio
{
	/// <summary>
	/// Declares an empty class with only a parameterless constructor.
	/// </summary>
	public class CredentialsClass
	{
		public CredentialsClass()
		{
		}
	}
}
