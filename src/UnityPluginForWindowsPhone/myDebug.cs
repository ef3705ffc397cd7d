/*
 * Offers a static debug hook, mDebug, whose body has no effect.
 */
namespace UnityPluginForWindowsPhone
{
    public class myDebug
    {
		public myDebug()
		{
		}

	   public static void mDebug(int i, string str)
	   {
			if (i == 1)
			{
			}
	   }
    }
}
