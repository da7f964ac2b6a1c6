using System;
using AOT;
using System.Runtime.InteropServices;

using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.Models;
using ELVONO.Models.Impl;

using ELVONO.Managers;

using Object = UnityEngine.Object;

using System.Threading;

namespace ELVONO.Events.iOS
{
    /// <summary>
    /// Class for native SDK to communicate with the UnityPlugin.  All functions in this class are called from native code
    /// </summary>
    public class FIZZiOSIAMListener
    {	   

	#region C++ Delegates
	/// <summary>
	/// The token arrives as a managed string marshalled from the native char pointer. The native
	/// signature must stay a single string argument.
	/// </summary>
	private delegate void LoginSuccessDelegate(string updatedToken);
	private delegate void LoginCancelDelegate();
	private delegate void RegisterSuccessDelegate(string updatedToken);
	private delegate void RegisterCancelDelegate();
	#endregion

	#region C++ Delegate Objects
	private static LoginSuccessDelegate loginSuccessDelegate = null;
	private static LoginCancelDelegate loginCancelDelegate = null;
	private static RegisterSuccessDelegate registerSuccessDelegate = null;
	private static RegisterCancelDelegate registerCancelDelegate = null;    
	#endregion

	#region DLL Imports
	/// <summary>
	/// These are resolved from the statically linked app binary, as iOS does not allow loading a
	/// separate native library at run time.
	/// </summary>
	[DllImport ("__Internal")]
        private static extern void _RegisterLoginSuccessCallback (LoginSuccessDelegate callback);
	[DllImport ("__Internal")]
        private static extern void _RegisterLoginCancelCallback (LoginCancelDelegate callback);
	[DllImport ("__Internal")]
        private static extern void _RegisterRegisterSuccessCallback (RegisterSuccessDelegate callback);
	[DllImport ("__Internal")]
        private static extern void _RegisterRegisterCancelCallback (RegisterCancelDelegate callback);  
	#endregion

	public FIZZiOSIAMListener()
	{}
		
	/// <summary>
	/// Registers the callbacks from iOS on the Unity Thread
	/// </summary>
	public void RegisterCallbacks()
	{
            // Until this runs, native login and registration results have no managed target to
            // call.
            _RegisterLoginSuccessCallback(LoginSuccess);
            _RegisterLoginCancelCallback(LoginCancel);
            _RegisterRegisterSuccessCallback(RegisterSuccess);
            _RegisterRegisterCancelCallback(RegisterCancel);
        }

		/// <summary>
		/// Called when we successfully complete the login.
		/// </summary>
		/// <param name="updatedToken">Updated token.</param>
		[MonoPInvokeCallback (typeof (LoginSuccessDelegate))]
		protected static void LoginSuccess(string updatedToken)
		{
			// The token is passed on unparsed and unchanged. Any validation of it happens inside
			// ELVONOEventManager, if at all.
			ELVONOEventManager.OnLoginSuccess(updatedToken);
		}

		/// <summary>
		/// Called when the login is cancelled or fails.
		/// </summary>
		[MonoPInvokeCallback (typeof (LoginCancelDelegate))]
		protected static void LoginCancel()
		{
			// This carries no payload, so subscribers cannot tell a cancel from a failure through
			// this path.
			ELVONOEventManager.OnLoginCancel();
		}

		/// <summary>
		/// Called when we have successfully registered.
		/// </summary>
		/// <param name="updatedToken">Updated token.</param>
		[MonoPInvokeCallback (typeof (RegisterSuccessDelegate))]
		protected static void RegisterSuccess(string updatedToken)
		{
			ELVONOEventManager.OnRegisterSuccess(updatedToken);
		}

		/// <summary>
		/// Called when the registration fails or is cancelled.
		/// </summary>
		[MonoPInvokeCallback (typeof (RegisterCancelDelegate))]
		protected static void RegisterCancel()
		{
			// This is the same single event for both cancel and failure, mirroring LoginCancel.
			ELVONOEventManager.OnRegisterCancel();
		}

	}
}
