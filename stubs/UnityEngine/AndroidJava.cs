// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (Unity engine, not available
// here): the phone's Java side. Every call is accepted and logged and returns the type's plain
// default ("" for strings, an empty Java object for objects), except the phone's network check
// "IsHaveInternet", which answers as Application.internetReachability does. The payment SDK's Java
// class answers a started payment, on the next frame, with the callback the game listens for:
// "handleResult" with the failed code (not paid). Only a test's own code may set Billing.AnswerPaid to get the paid code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("AndroidJava: new " + className + "(" + Join(args) + ")");
		}

		internal AndroidJavaObject(string className, bool quiet) { this.className = className; }

		public void Call(string methodName, params object[] args) => Calling(methodName, args, false);
		public T Call<T>(string methodName, params object[] args) { Calling(methodName, args, false); return Plain<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) => Calling(methodName, args, true);
		public T CallStatic<T>(string methodName, params object[] args) { Calling(methodName, args, true); return Plain<T>(methodName); }

		public T Get<T>(string fieldName) => Plain<T>(fieldName);
		public T GetStatic<T>(string fieldName) => Plain<T>(fieldName);
		public void Set<T>(string fieldName, T value) => Debug.Log("AndroidJava: " + className + "." + fieldName + " = " + value);
		public void SetStatic<T>(string fieldName, T value) => Set(fieldName, value);

		public void Dispose() { }

		void Calling(string methodName, object[] args, bool isStatic)
		{
			Debug.Log("AndroidJava: " + className + (isStatic ? "::" : ".") + methodName + "(" + Join(args) + ")");
			Billing.Called(className, methodName);
		}

		T Plain<T>(string member)
		{
			if (member == "IsHaveInternet") return (T)(object)(Application.internetReachability != NetworkReachability.NotReachable);
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) return (T)(object)new AndroidJavaObject(className + "." + member, true);
			return default(T);
		}

		static string Join(object[] args)
		{
			if (args == null) return "";
			var parts = new List<string>();
			foreach (var a in args) parts.Add(a is AndroidJavaObject j ? j.className : a?.ToString() ?? "null");
			return string.Join(", ", parts);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true)
		{
			Debug.Log("AndroidJava: class " + className);
		}
	}

	// The billing side of the phone.
	public static class Billing
	{
		// false: every payment is answered "not paid". Only a test's own code sets it.
		public static bool AnswerPaid;

		// The payment SDK's Java class and the calls that start a payment.
		const string PaymentClass = "com.aldenia.PaymentSdkV2.PaymentJoy";
		static readonly string[] PaymentCalls = { "doCharge", "alipay" };

		// The game's result codes (PaymentResultCode): 1 paid, 2 failed.
		const string Paid = "1", NotPaid = "2";

		internal static void Called(string className, string methodName)
		{
			if (className != PaymentClass || Array.IndexOf(PaymentCalls, methodName) < 0) return;
			string code = AnswerPaid ? Paid : NotPaid;
			EngineHost.AtNextFrame(() => Answer(code));
		}

		// As the Java side's UnitySendMessage: to the object that carries the game's PaymentSDK,
		// and to the "JavaInterface" object where the task module listens.
		static void Answer(string code)
		{
			Debug.Log("Billing: payment answered " + (code == Paid ? "paid" : "not paid") + " (handleResult " + code + ")");
			foreach (var go in EngineHost.AllObjects)
			{
				bool listens = go.name == "JavaInterface";
				foreach (var c in go.components) listens |= c.GetType().Name == "PaymentSDK";
				if (listens) go.SendMessage("handleResult", code, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
