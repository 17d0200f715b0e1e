/*
 * Lets managed code call a Java object that implements the animation-control listener interface,
 * and lets Java calls on such an object reach a managed implementation. The constructor checks
 * that the handle really implements the interface, then keeps a global reference to the object's
 * runtime class. The three forwarding methods look up their method IDs against that class. Static
 * n_ methods go the other way: they turn JNI handles into managed objects and call the managed
 * interface. Dispose releases the class reference.
 */
namespace AndroidX.Core.View;

using System;

using Android.Runtime;
using Java.Interop;

[Register ("androidx/core/view/WindowInsetsAnimationControlListenerCompat", DoNotGenerateAcw=true)]
internal class IWindowInsetsAnimationControlListenerCompatInvoker : Java.Lang.Object, IWindowInsetsAnimationControlListenerCompat {

	/// <summary>
	/// Global reference to the wrapped object's own runtime class, not the interface class. Method
	/// IDs are resolved against it, and it lives until Dispose deletes it.
	/// </summary>
	IntPtr class_ref;

	/// <summary>
	/// Hides the base GetObject so callers get the result typed as the listener interface,
	/// returning null when the object cannot be typed that way.
	/// </summary>
	public static new IWindowInsetsAnimationControlListenerCompat? GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		return Java.Lang.Object.GetObject<IWindowInsetsAnimationControlListenerCompat> (handle, transfer);
	}

	/// <summary>
	/// Runs inside the base constructor call, so a wrong handle is rejected before any peer is set
	/// up. The exception names the object's actual Java class next to the interface name.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "androidx.core.view.WindowInsetsAnimationControlListenerCompat"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// The reference is zeroed after deletion, so a second Dispose call skips the delete
		// instead of freeing the same global reference twice.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IWindowInsetsAnimationControlListenerCompatInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// The class comes back as a local reference. It is promoted to a global one so it stays
		// valid beyond the current JNI frame, then the local one is freed.
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		this.class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}

	/// <summary>
	/// Interface class taken from _members. Validate uses it, because the per-instance class_ref
	/// does not exist yet when Validate runs.
	/// </summary>
	static IntPtr java_class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	public override Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	/// <summary>
	/// Gives the runtime class rather than the interface class, matching the class that method IDs
	/// are looked up on.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return this.class_ref; }
	}

	protected override Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// One delegate shared across all instances. It is created on the first request and returned
	/// unchanged after that.
	/// </summary>
	static Delegate? cb_onCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_;
	IntPtr id_onCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_;
	static Delegate GetOnCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_Handler ()
	{
		if (cb_onCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ == null)
			cb_onCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_);
		return cb_onCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_;
	}

	/// <summary>
	/// Entry point called with the JNI environment, the receiver handle and the argument handle.
	/// DoNotTransfer wraps the handles without taking ownership of the caller's references.
	/// </summary>
	static void n_OnCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_controller)
	{
		IWindowInsetsAnimationControlListenerCompat __this = Java.Lang.Object.GetObject<IWindowInsetsAnimationControlListenerCompat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		WindowInsetsAnimationControllerCompat? controller = Java.Lang.Object.GetObject<WindowInsetsAnimationControllerCompat> (native_controller, JniHandleOwnership.DoNotTransfer)!;
		__this.OnCancelled (controller);
	}

	public unsafe void OnCancelled (WindowInsetsAnimationControllerCompat? controller)
	{
		// The method ID is looked up once per instance and reused. The signature takes one
		// controller object and returns void.
		if (id_onCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ == IntPtr.Zero)
			id_onCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ = JNIEnv.GetMethodID (class_ref, "onCancelled", "(Landroidx/core/view/WindowInsetsAnimationControllerCompat;)V");
		// One stack slot holds the argument. A null controller is sent as a zero handle, which
		// Java receives as null.
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (controller == null ? IntPtr.Zero : ((Java.Lang.Object) controller).Handle);
		JNIEnv.CallVoidMethod (Handle, id_onCancelled_Landroidx_core_view_WindowInsetsAnimationControllerCompat_, __args);
	}

	static Delegate? cb_onFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_;
	IntPtr id_onFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_;
	static Delegate GetOnFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_Handler ()
	{
		if (cb_onFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ == null)
			cb_onFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_);
		return cb_onFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_;
	}

	static void n_OnFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_controller)
	{
		IWindowInsetsAnimationControlListenerCompat __this = Java.Lang.Object.GetObject<IWindowInsetsAnimationControlListenerCompat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		WindowInsetsAnimationControllerCompat? controller = Java.Lang.Object.GetObject<WindowInsetsAnimationControllerCompat> (native_controller, JniHandleOwnership.DoNotTransfer)!;
		__this.OnFinished (controller);
	}

	public unsafe void OnFinished (WindowInsetsAnimationControllerCompat? controller)
	{
		if (id_onFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ == IntPtr.Zero)
			id_onFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_ = JNIEnv.GetMethodID (class_ref, "onFinished", "(Landroidx/core/view/WindowInsetsAnimationControllerCompat;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (controller == null ? IntPtr.Zero : ((Java.Lang.Object) controller).Handle);
		JNIEnv.CallVoidMethod (Handle, id_onFinished_Landroidx_core_view_WindowInsetsAnimationControllerCompat_, __args);
	}

	static Delegate? cb_onReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I;
	IntPtr id_onReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I;
	static Delegate GetOnReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_IHandler ()
	{
		if (cb_onReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I == null)
			cb_onReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I);
		return cb_onReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I;
	}

	/// <summary>
	/// Same pattern as n_OnCancelled, with the int types value passed through unchanged.
	/// </summary>
	static void n_OnReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I (IntPtr jnienv, IntPtr native__this, IntPtr native_controller, int types)
	{
		IWindowInsetsAnimationControlListenerCompat __this = Java.Lang.Object.GetObject<IWindowInsetsAnimationControlListenerCompat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		WindowInsetsAnimationControllerCompat? controller = Java.Lang.Object.GetObject<WindowInsetsAnimationControllerCompat> (native_controller, JniHandleOwnership.DoNotTransfer)!;
		__this.OnReady (controller, types);
	}

	public unsafe void OnReady (WindowInsetsAnimationControllerCompat? controller, int types)
	{
		if (id_onReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I == IntPtr.Zero)
			id_onReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I = JNIEnv.GetMethodID (class_ref, "onReady", "(Landroidx/core/view/WindowInsetsAnimationControllerCompat;I)V");
		// The two slots must follow the signature order: the controller handle first, then the
		// int.
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (controller == null ? IntPtr.Zero : ((Java.Lang.Object) controller).Handle);
		__args [1] = new JValue (types);
		JNIEnv.CallVoidMethod (Handle, id_onReady_Landroidx_core_view_WindowInsetsAnimationControllerCompat_I, __args);
	}

	/// <summary>
	/// Links the Java interface name to this type. It supplies JniPeerMembers, ThresholdType and
	/// java_class_ref.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("androidx/core/view/WindowInsetsAnimationControlListenerCompat", typeof (IWindowInsetsAnimationControlListenerCompatInvoker));
}
