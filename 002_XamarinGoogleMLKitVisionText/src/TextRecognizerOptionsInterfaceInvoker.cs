/*
 * Wraps a Java object that implements the ML Kit text recognizer options interface so managed code
 * can read its settings through JNI, and also provides static callbacks that let Java read the
 * same settings from a managed implementation. The constructor checks the incoming handle against
 * the interface's Java class, then keeps a global reference to the object's concrete class. Each
 * property getter looks up its Java method ID on that class the first time it is read, stores it
 * in an instance field, and calls it on the wrapped handle. The n_ methods work the other way:
 * they find the managed object behind the incoming handle and turn its property value into a JNI
 * return value. Each Get...Handler method builds its callback delegate once and keeps it in a
 * static field.
 */
using System;
using Android.Runtime;

namespace Xamarin.Google.MLKit.Vision.Text {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.mlkit.vision.text']/interface[@name='TextRecognizerOptionsInterface']"
	[global::Android.Runtime.RegisterAttribute ("com/google/mlkit/vision/text/TextRecognizerOptionsInterface", DoNotGenerateAcw=true)]
	internal partial class ITextRecognizerOptionsInterfaceInvoker : global::Java.Lang.Object, global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface {
		/// <summary>
		/// Global reference to the wrapped object's concrete runtime class, not the interface
		/// class. Every method ID lookup below is made against it, and ThresholdClass returns it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed wrapper for a raw handle; transfer says whether ownership of that
		/// JNI reference passes to the wrapper.
		/// </summary>
		public static new global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, because it is evaluated as the base argument. A handle
		/// whose object does not implement the interface therefore throws here, naming its actual
		/// Java class, before any wrapper takes the handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				              JNIEnv.GetClassNameFromInstance (handle), "com.google.mlkit.vision.text.TextRecognizerOptionsInterface"));
			return handle;
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the concrete class captured in the constructor rather than the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			// Returns the managed peer type registered in _members, which is this invoker type.
			get { return _members.ManagedPeerType; }
		}

		public ITextRecognizerOptionsInterfaceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is only valid in the current JNI
			// frame. It is promoted to a global reference so it can be kept in a field, and the
			// local copy is then deleted so local references do not pile up.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static, so every instance shares one delegate; it stays null until its handler method is
		/// first requested.
		/// </summary>
		static Delegate? cb_getConfigLabel;
#pragma warning disable 0169
		static Delegate GetGetConfigLabelHandler ()
		{
			// Created on first request and reused afterwards.
			if (cb_getConfigLabel == null)
				cb_getConfigLabel = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetConfigLabel));
			return cb_getConfigLabel;
		}

		/// <summary>
		/// Callback from Java into a managed implementation. DoNotTransfer is used because the
		/// incoming handle belongs to the JNI caller. The managed string is returned as a new Java
		/// string reference.
		/// </summary>
		static IntPtr n_GetConfigLabel (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.ConfigLabel);
		}
#pragma warning restore 0169

		IntPtr id_getConfigLabel;
		public unsafe string ConfigLabel {
			get {
				// A zero ID means the lookup has not happened yet. The ID is cached per instance
				// because it is resolved on this instance's class_ref.
				if (id_getConfigLabel == IntPtr.Zero)
					id_getConfigLabel = JNIEnv.GetMethodID (class_ref, "getConfigLabel", "()Ljava/lang/String;");
				// TransferLocalRef lets GetString take ownership of the local reference returned
				// by CallObjectMethod and release it after copying the text into a managed string.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getConfigLabel), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getExecutor;
#pragma warning disable 0169
		static Delegate GetGetExecutorHandler ()
		{
			if (cb_getExecutor == null)
				cb_getExecutor = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetExecutor));
			return cb_getExecutor;
		}

		static IntPtr n_GetExecutor (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the managed executor into a local JNI handle that is handed back to the
			// Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Executor);
		}
#pragma warning restore 0169

		IntPtr id_getExecutor;
		public unsafe global::Java.Util.Concurrent.IExecutor? Executor {
			get {
				if (id_getExecutor == IntPtr.Zero)
					id_getExecutor = JNIEnv.GetMethodID (class_ref, "getExecutor", "()Ljava/util/concurrent/Executor;");
				// The returned local reference is handed over to the wrapper lookup with
				// TransferLocalRef; the property is nullable because the Java method may return
				// null.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.IExecutor> (JNIEnv.CallObjectMethod  (Handle, id_getExecutor), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getIsThickClient;
#pragma warning disable 0169
		static Delegate GetGetIsThickClientHandler ()
		{
			if (cb_getIsThickClient == null)
				cb_getIsThickClient = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_GetIsThickClient));
			return cb_getIsThickClient;
		}

		/// <summary>
		/// A boolean needs no reference conversion. The _JniMarshal_PP_Z delegate type carries it
		/// back to Java as a primitive.
		/// </summary>
		static bool n_GetIsThickClient (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.IsThickClient;
		}
#pragma warning restore 0169

		IntPtr id_getIsThickClient;
		public unsafe bool IsThickClient {
			get {
				if (id_getIsThickClient == IntPtr.Zero)
					id_getIsThickClient = JNIEnv.GetMethodID (class_ref, "getIsThickClient", "()Z");
				// The signature "()Z" selects a boolean-returning method, so the result is a
				// primitive and there is no reference to release.
				return JNIEnv.CallBooleanMethod  (Handle, id_getIsThickClient);
			}
		}

		static Delegate? cb_getLanguageHint;
#pragma warning disable 0169
		static Delegate GetGetLanguageHintHandler ()
		{
			if (cb_getLanguageHint == null)
				cb_getLanguageHint = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetLanguageHint));
			return cb_getLanguageHint;
		}

		static IntPtr n_GetLanguageHint (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.LanguageHint);
		}
#pragma warning restore 0169

		IntPtr id_getLanguageHint;
		public unsafe string LanguageHint {
			get {
				if (id_getLanguageHint == IntPtr.Zero)
					id_getLanguageHint = JNIEnv.GetMethodID (class_ref, "getLanguageHint", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLanguageHint), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getLoggingEventId;
#pragma warning disable 0169
		static Delegate GetGetLoggingEventIdHandler ()
		{
			if (cb_getLoggingEventId == null)
				cb_getLoggingEventId = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetLoggingEventId));
			return cb_getLoggingEventId;
		}

		/// <summary>
		/// An int passes straight back to Java as a primitive, like the boolean callback above.
		/// </summary>
		static int n_GetLoggingEventId (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LoggingEventId;
		}
#pragma warning restore 0169

		IntPtr id_getLoggingEventId;
		public unsafe int LoggingEventId {
			get {
				if (id_getLoggingEventId == IntPtr.Zero)
					id_getLoggingEventId = JNIEnv.GetMethodID (class_ref, "getLoggingEventId", "()I");
				// "()I" is the JNI signature for a method with no arguments that returns int.
				return JNIEnv.CallIntMethod  (Handle, id_getLoggingEventId);
			}
		}

		static Delegate? cb_getLoggingLanguageOption;
#pragma warning disable 0169
		static Delegate GetGetLoggingLanguageOptionHandler ()
		{
			if (cb_getLoggingLanguageOption == null)
				cb_getLoggingLanguageOption = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetLoggingLanguageOption));
			return cb_getLoggingLanguageOption;
		}

		static int n_GetLoggingLanguageOption (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.LoggingLanguageOption;
		}
#pragma warning restore 0169

		IntPtr id_getLoggingLanguageOption;
		public unsafe int LoggingLanguageOption {
			get {
				if (id_getLoggingLanguageOption == IntPtr.Zero)
					id_getLoggingLanguageOption = JNIEnv.GetMethodID (class_ref, "getLoggingLanguageOption", "()I");
				// Same pattern as LoggingEventId: a primitive result read through a cached method
				// ID.
				return JNIEnv.CallIntMethod  (Handle, id_getLoggingLanguageOption);
			}
		}

		static Delegate? cb_getLoggingLibraryName;
#pragma warning disable 0169
		static Delegate GetGetLoggingLibraryNameHandler ()
		{
			if (cb_getLoggingLibraryName == null)
				cb_getLoggingLibraryName = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetLoggingLibraryName));
			return cb_getLoggingLibraryName;
		}

		static IntPtr n_GetLoggingLibraryName (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed name is returned to Java as a new string reference, in the same way as
			// the other string callbacks.
			return JNIEnv.NewString (__this.LoggingLibraryName);
		}
#pragma warning restore 0169

		IntPtr id_getLoggingLibraryName;
		public unsafe string LoggingLibraryName {
			get {
				if (id_getLoggingLibraryName == IntPtr.Zero)
					id_getLoggingLibraryName = JNIEnv.GetMethodID (class_ref, "getLoggingLibraryName", "()Ljava/lang/String;");
				// String results follow the pattern of ConfigLabel: call through the cached ID,
				// then copy the text and free the local reference.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLoggingLibraryName), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getLoggingLibraryNameForOptionalModule;
#pragma warning disable 0169
		static Delegate GetGetLoggingLibraryNameForOptionalModuleHandler ()
		{
			if (cb_getLoggingLibraryNameForOptionalModule == null)
				cb_getLoggingLibraryNameForOptionalModule = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetLoggingLibraryNameForOptionalModule));
			return cb_getLoggingLibraryNameForOptionalModule;
		}

		static IntPtr n_GetLoggingLibraryNameForOptionalModule (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.LoggingLibraryNameForOptionalModule);
		}
#pragma warning restore 0169

		IntPtr id_getLoggingLibraryNameForOptionalModule;
		public unsafe string LoggingLibraryNameForOptionalModule {
			get {
				if (id_getLoggingLibraryNameForOptionalModule == IntPtr.Zero)
					id_getLoggingLibraryNameForOptionalModule = JNIEnv.GetMethodID (class_ref, "getLoggingLibraryNameForOptionalModule", "()Ljava/lang/String;");
				// The Java method name must match getLoggingLibraryNameForOptionalModule exactly,
				// including case, or GetMethodID finds no method.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLoggingLibraryNameForOptionalModule), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate? cb_getModuleId;
#pragma warning disable 0169
		static Delegate GetGetModuleIdHandler ()
		{
			if (cb_getModuleId == null)
				cb_getModuleId = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetModuleId));
			return cb_getModuleId;
		}

		static IntPtr n_GetModuleId (IntPtr jnienv, IntPtr native__this)
		{
			global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface __this = global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.ITextRecognizerOptionsInterface> (native__this, JniHandleOwnership.DoNotTransfer)!;
			// The module ID string is converted back to Java in the same way as ConfigLabel.
			return JNIEnv.NewString (__this.ModuleId);
		}
#pragma warning restore 0169

		IntPtr id_getModuleId;
		public unsafe string ModuleId {
			get {
				if (id_getModuleId == IntPtr.Zero)
					id_getModuleId = JNIEnv.GetMethodID (class_ref, "getModuleId", "()Ljava/lang/String;");
				// Reads through a method ID that is resolved lazily and cached per instance, like
				// the other getters.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getModuleId), JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// Peer member table keyed by the Java interface name. It backs JniPeerMembers,
		/// ThresholdType and java_class_ref.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/google/mlkit/vision/text/TextRecognizerOptionsInterface", typeof (ITextRecognizerOptionsInterfaceInvoker));
		/// <summary>
		/// This is the interface's class, used only by Validate for the instance check. Method
		/// lookups use the concrete class_ref instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

	}
}
