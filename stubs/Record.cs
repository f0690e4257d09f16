// Stand-in for the GIF recorder of the screen: it keeps and prints the recorder's state.
using System;

namespace AppAdvisory.VSGIF
{
	public static class Record
	{
		public static string state = "idle";
		public static bool buttonShown;

		public static void DORec ()
		{
			state = "recording";
			Console.WriteLine ("gif recording");
		}

		public static void DOSave ()
		{
			state = "saved";
			Console.WriteLine ("gif saved");
		}

		public static void ShowGIFButton ()
		{
			buttonShown = true;
			Console.WriteLine ("gif button shown");
		}
	}
}
