/*
 * Turns JSON strings from the Android bridge into model objects and errors, and converts strings
 * to and from Base64. Results and models are built by invoking a public Create method found by
 * reflection on the given type, passing the parsed JSON; errors are built by
 * ELVONOErrorImpl.Create. Null or empty input leaves the out value null.
 */
using System;
using System.Text;
using System.Reflection;
using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.Models;
using ELVONO.Models.Impl;

namespace ELVONO
{
	namespace Bridge
	{
		internal static class ELVONOBridge
		{
			/// <summary>
			/// Forwards to the Android implementation's singleton; this class keeps no state.
			/// </summary>
			internal static Android.ELVONOBridgeImpl Instance
			{
				get
				{
					return Android.ELVONOBridgeImpl.Instance;
				}
			}

			public static void ParseResult (string resultJson, string errorJson, Type requestType, out ELVONOObject elvonoRequest, out ELVONOError elvonoError)
			{
				elvonoError = null;
				elvonoRequest = null;
				if (!string.IsNullOrEmpty(resultJson))
				{
					JSONClass result = FIZZJSONParser.MakeJSONClass(resultJson);
					// With no public Create on requestType, elvonoRequest stays null and no error
					// is raised.
					MethodInfo method = requestType.GetMethod("Create");
					if (method != null)
					{
						// Create is invoked as static with the parsed JSON as its single argument;
						// its return must cast to ELVONOObject.
						elvonoRequest = (ELVONOObject)method.Invoke(null, new object[] { result });
					}
				}
				// Result and error are parsed independently, so a call can yield either, both or
				// neither.
				if (!string.IsNullOrEmpty(errorJson))
				{
					JSONClass result = FIZZJSONParser.MakeJSONClass(errorJson);
					elvonoError = ELVONOErrorImpl.Create(result);
				}
			}

			public static void ParseErrorResult (string errorJson, out ELVONOError elvonoError)
			{
				elvonoError = null;
				if (!string.IsNullOrEmpty(errorJson))
				{
					JSONClass result = FIZZJSONParser.MakeJSONClass(errorJson);
					elvonoError = ELVONOErrorImpl.Create(result);
				}
			}

			public static void ParseModelResult(string modelJson, Type requestType, out object model)
			{
				model = null;
				if (!string.IsNullOrEmpty(modelJson)) {
					JSONClass result = FIZZJSONParser.MakeJSONClass(modelJson);
					MethodInfo method = requestType.GetMethod ("Create");
					if (method != null) {
						// Unlike ParseResult, the return is not cast, so Create may return any
						// type.
						model = method.Invoke (null, new object[]{ result });
					}
				}
			}

			public static string encodeToBase64(string str)
			{
				// Encoding.Default must match the one decodeFromBase64 uses for text to
				// round-trip.
				return Convert.ToBase64String(Encoding.Default.GetBytes(str));
			}

			public static string decodeFromBase64(string str)
			{
				return Encoding.Default.GetString(Convert.FromBase64String(str));
			}
		}
	}
}
