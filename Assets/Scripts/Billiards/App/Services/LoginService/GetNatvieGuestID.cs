/*
 * Reads and deletes a guest ID held by native iOS code, linked statically through the __Internal
 * import. On every other platform GetGuestID returns an empty string and DeleteNativeGuest does
 * nothing.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services.LoginService
{
	public class GetNatvieGuestID
	{

		[DllImport("__Internal")]
		private static extern System.IntPtr _GetGuestID();

		[DllImport("__Internal")]
		private static extern void _DeleteGuest();

		public GetNatvieGuestID()
		{
		}

		public static string GetGuestID()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// The native function returns a pointer to an ANSI string; a zero pointer gives
				// null here rather than an empty string.
				return Marshal.PtrToStringAnsi(_GetGuestID());
			}
			return string.Empty;
		}

		public static void DeleteNativeGuest()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				_DeleteGuest();
			}
		}
	}
}
