/*
 * Wraps a Java text-recognition result tree for C#. A Text holds TextBlocks, each TextBlock holds
 * Lines, each Line holds Elements, and each Element holds Symbols; all four nested levels read
 * their text, recognized language, bounding box and corner points from the Java object they wrap.
 * Each managed getter builds an __id key from the Java method name and JNI signature, has its
 * class's static _members call that method on the wrapped object, and converts the returned
 * reference into a managed string, Rect, Point array or list. The cb_ fields, Get...Handler
 * methods and n_ callbacks carry calls the other way, so Java can reach a managed subclass that
 * overrides a getter. No type here has a public constructor, so instances only come from Java
 * references handed to the runtime.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;
using Java.Interop;

namespace Xamarin.Google.MLKit.Vision.Text {
	/// <summary>
	/// Binds this managed type to the Java class named in the attribute. DoNotGenerateAcw=true
	/// means no Java wrapper class is produced for it, because the Java class already exists and
	/// this type only mirrors it.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/mlkit/vision/text/Text", DoNotGenerateAcw=true)]
	public class Text : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI class handle taken from the shared peer members, for code that needs the Java
		/// class itself rather than an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		/// <summary>
		/// Hands the base Java.Lang.Object this class's own peer members, so method lookups made
		/// through the base resolve against the Java Text class and not against java.lang.Object.
		/// </summary>
		public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		/// <summary>
		/// One per managed type, created when the type is first used. It pairs the Java class name
		/// with this managed type and caches method IDs by the __id strings used in the getters
		/// below. If the class name did not match the Java class, every member call on this type
		/// would fail at lookup.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/google/mlkit/vision/text/Text", typeof (global::Xamarin.Google.MLKit.Vision.Text.Text));

		/// <summary>
		/// The only constructor, and it is protected. The runtime uses it to wrap an existing Java
		/// reference, and transfer says whether the new wrapper takes over that reference or leaves
		/// it with the caller.
		/// </summary>
		protected Text (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Reports the Java class handle this wrapper was bound for. The runtime compares it,
		/// together with ThresholdType, against an instance's real type to tell a plain wrapper
		/// from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered in _members. For a subclass of Text it still returns Text,
		/// which is what lets the runtime detect that it is looking at a subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of getTextBlocks. It stays null until
		/// GetGetTextBlocksHandler is first called.
		/// </summary>
		static Delegate? cb_getTextBlocks;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on TextBlocks. When a managed subclass
		/// is registered with Java, the runtime calls this method to get the native entry for
		/// getTextBlocks. The delegate is built once and then reused.
		/// </summary>
		static Delegate GetGetTextBlocksHandler ()
		{
			// The cast to _JniMarshal_PP_L fixes the native shape: two pointers in (the JNI
			// environment and the Java this), one reference out. It must match n_GetTextBlocks
			// exactly.
			if (cb_getTextBlocks == null)
				cb_getTextBlocks = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTextBlocks);
			return cb_getTextBlocks;
		}

		/// <summary>
		/// Runs when Java calls getTextBlocks on an object whose managed peer overrides TextBlocks.
		/// GetObject uses DoNotTransfer because native__this belongs to the JNI call frame and must
		/// not be released here. Reading the virtual TextBlocks property runs the override.
		/// ToLocalJniHandle then turns the managed list into a Java list reference that Java
		/// receives as the return value.
		/// </summary>
		static IntPtr n_GetTextBlocks (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JavaList<global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TextBlocks);
		}
#pragma warning restore 0169

		/// <summary>
		/// Every read makes a fresh JNI call into Java and nothing is cached on the C# side. When
		/// iterating the blocks several times, read the property once into a local.
		/// </summary>
		public virtual unsafe IList<global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock> TextBlocks {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text']/method[@name='getTextBlocks' and count(parameter)=0]"
			[Register ("getTextBlocks", "()Ljava/util/List;", "GetGetTextBlocksHandler")]
			get {
				// Lookup key for _members: the Java method name, a dot, then the JNI signature.
				// "()Ljava/util/List;" means no parameters and a java.util.List result. If the
				// signature does not match the Java method, the ID lookup fails and the call
				// throws.
				const string __id = "getTextBlocks.()Ljava/util/List;";
				// The argument pointer is null because getTextBlocks takes no parameters. The
				// result is a local JNI reference that the next line takes ownership of.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the local reference to the list wrapper, so it is not
				// deleted separately here. The TextBlock type argument makes each item come back
				// wrapped as a Text.TextBlock.
				return global::Android.Runtime.JavaList<global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Separate cache for the getText native entry of the outer Text class. Each nested class
		/// declares its own cb_getText, so the fields do not collide.
		/// </summary>
		static Delegate? cb_getText;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on GetText. It builds the delegate for
		/// n_GetText on first request.
		/// </summary>
		static Delegate GetGetTextHandler ()
		{
			if (cb_getText == null)
				cb_getText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetText);
			return cb_getText;
		}

		/// <summary>
		/// Java-side entry for getText on a managed subclass. It reads the possibly overridden
		/// GetText result and converts it with NewString into a new Java string reference for Java
		/// to return.
		/// </summary>
		static IntPtr n_GetText (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GetText ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text']/method[@name='getText' and count(parameter)=0]"
		[Register ("getText", "()Ljava/lang/String;", "GetGetTextHandler")]
		public unsafe virtual string? GetText ()
		{
			// Exposed as a method rather than a Text property because C# does not allow a member
			// to share its enclosing type's name. For example, "()Ljava/lang/String;" means no
			// arguments and a String result.
			const string __id = "getText.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetString converts the returned Java string to a managed string and releases the
			// local reference, which is why the result is typed string?.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Element']"
		[global::Android.Runtime.Register ("com/google/mlkit/vision/text/Text$Element", DoNotGenerateAcw=true)]
		public class Element : global::Java.Lang.Object {
			/// <summary>
			/// Class handle of Text$Element. The "$" is how the JVM names a class nested inside
			/// Text.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			/// <summary>
			/// Gives the base class Element's own peer members, so getters inherited through
			/// Java.Lang.Object look up methods on Text$Element.
			/// </summary>
			public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Element keeps its own _members. A method ID cached for Text or Line is never reused
			/// here, even when the __id string is identical, such as for getText.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/google/mlkit/vision/text/Text$Element", typeof (global::Xamarin.Google.MLKit.Vision.Text.Text.Element));

			/// <summary>
			/// Protected wrap constructor. Elements are only obtained from Line.Elements, never
			/// created in C#.
			/// </summary>
			protected Element (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Class handle for the subclass check, as in the outer Text class, but pointing at
			/// Text$Element.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The type registered for Text$Element, compared at runtime with the instance's real
			/// type.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Native-entry cache for getAngle on Element. Line and Symbol each have their own
			/// field with the same name.
			/// </summary>
			static Delegate? cb_getAngle;
#pragma warning disable 0169
			/// <summary>
			/// Uses _JniMarshal_PP_F because getAngle returns a primitive float. No reference
			/// conversion is needed, unlike the _PP_L handlers.
			/// </summary>
			static Delegate GetGetAngleHandler ()
			{
				if (cb_getAngle == null)
					cb_getAngle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetAngle);
				return cb_getAngle;
			}

			/// <summary>
			/// Java-side entry for getAngle when a managed subclass overrides Angle. The float
			/// passes straight back to Java without any handle work.
			/// </summary>
			static float n_GetAngle (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Element> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Angle;
			}
#pragma warning restore 0169

			/// <summary>
			/// Angle of this element, read on every access through a JNI call.
			/// </summary>
			public virtual unsafe float Angle {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Element']/method[@name='getAngle' and count(parameter)=0]"
				[Register ("getAngle", "()F", "GetGetAngleHandler")]
				get {
					// "()F" is the JNI signature for a method that takes nothing and returns
					// float.
					const string __id = "getAngle.()F";
					// InvokeVirtualSingleMethod returns the float value itself, so there is no
					// local reference to transfer or release, unlike the object-returning getters.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Native-entry cache for getBoundingBox on Element.
			/// </summary>
			static Delegate? cb_getBoundingBox;
#pragma warning disable 0169
			/// <summary>
			/// Connector for BoundingBox. It builds the delegate for n_GetBoundingBox on first
			/// request and reuses it after that.
			/// </summary>
			static Delegate GetGetBoundingBoxHandler ()
			{
				if (cb_getBoundingBox == null)
					cb_getBoundingBox = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBoundingBox);
				return cb_getBoundingBox;
			}

			/// <summary>
			/// Reads the possibly overridden BoundingBox and uses ToLocalJniHandle to return the
			/// wrapped android.graphics.Rect to Java as a new local reference.
			/// </summary>
			static IntPtr n_GetBoundingBox (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Element> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.BoundingBox);
			}
#pragma warning restore 0169

			/// <summary>
			/// Axis-aligned box around the element as an Android Rect; nullable because the Java
			/// method may return null.
			/// </summary>
			public virtual unsafe global::Android.Graphics.Rect? BoundingBox {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Element']/method[@name='getBoundingBox' and count(parameter)=0]"
				[Register ("getBoundingBox", "()Landroid/graphics/Rect;", "GetGetBoundingBoxHandler")]
				get {
					const string __id = "getBoundingBox.()Landroid/graphics/Rect;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject with TransferLocalRef wraps the returned reference as an Android
					// Rect and takes ownership of it.
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getConfidence on Element.
			/// </summary>
			static Delegate? cb_getConfidence;
#pragma warning disable 0169
			/// <summary>
			/// Builds a _PP_F delegate because the Java method returns float.
			/// </summary>
			static Delegate GetGetConfidenceHandler ()
			{
				if (cb_getConfidence == null)
					cb_getConfidence = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetConfidence);
				return cb_getConfidence;
			}

			/// <summary>
			/// Passes the managed Confidence value back to Java unchanged.
			/// </summary>
			static float n_GetConfidence (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Element> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Confidence;
			}
#pragma warning restore 0169

			/// <summary>
			/// Confidence of the element, fetched through a JNI float call each time. This binding
			/// does no range checking on the value.
			/// </summary>
			public virtual unsafe float Confidence {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Element']/method[@name='getConfidence' and count(parameter)=0]"
				[Register ("getConfidence", "()F", "GetGetConfidenceHandler")]
				get {
					const string __id = "getConfidence.()F";
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Native-entry cache for getRecognizedLanguage on Element.
			/// </summary>
			static Delegate? cb_getRecognizedLanguage;
#pragma warning disable 0169
			static Delegate GetGetRecognizedLanguageHandler ()
			{
				if (cb_getRecognizedLanguage == null)
					cb_getRecognizedLanguage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRecognizedLanguage);
				return cb_getRecognizedLanguage;
			}

			/// <summary>
			/// Converts the managed RecognizedLanguage string into a Java string for Java callers
			/// of an overriding subclass.
			/// </summary>
			static IntPtr n_GetRecognizedLanguage (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Element> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.RecognizedLanguage);
			}
#pragma warning restore 0169

			/// <summary>
			/// Language reported for this element, converted from a Java String; null when Java
			/// returns null.
			/// </summary>
			public virtual unsafe string? RecognizedLanguage {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Element']/method[@name='getRecognizedLanguage' and count(parameter)=0]"
				[Register ("getRecognizedLanguage", "()Ljava/lang/String;", "GetGetRecognizedLanguageHandler")]
				get {
					const string __id = "getRecognizedLanguage.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getSymbols, the link from Element down to its Symbol
			/// children.
			/// </summary>
			static Delegate? cb_getSymbols;
#pragma warning disable 0169
			static Delegate GetGetSymbolsHandler ()
			{
				if (cb_getSymbols == null)
					cb_getSymbols = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSymbols);
				return cb_getSymbols;
			}

			/// <summary>
			/// Wraps the managed Symbols list as a Java list reference so an overriding subclass
			/// can answer Java callers.
			/// </summary>
			static IntPtr n_GetSymbols (IntPtr jnienv, IntPtr native__this)
			{
				return global::Android.Runtime.JavaList<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Element> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Symbols);
			}
#pragma warning restore 0169

			/// <summary>
			/// The lowest level of the tree: each Symbol is wrapped on access, and each read makes
			/// a new JNI call.
			/// </summary>
			public virtual unsafe IList<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol> Symbols {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Element']/method[@name='getSymbols' and count(parameter)=0]"
				[Register ("getSymbols", "()Ljava/util/List;", "GetGetSymbolsHandler")]
				get {
					// For example, "()Ljava/util/List;" is the same signature as getElements and
					// getLines. The key differs only by the method name before the dot.
					const string __id = "getSymbols.()Ljava/util/List;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaList<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Element's own getText cache, separate from the outer class's field of the same name.
			/// </summary>
			static Delegate? cb_getText;
#pragma warning disable 0169
			static Delegate GetGetTextHandler ()
			{
				if (cb_getText == null)
					cb_getText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetText);
				return cb_getText;
			}

			/// <summary>
			/// Java-side entry for getText; it returns the managed Text property as a new Java
			/// string.
			/// </summary>
			static IntPtr n_GetText (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Element> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Text);
			}
#pragma warning restore 0169

			/// <summary>
			/// A property is allowed here because the enclosing type is Element, not Text. This is
			/// unlike the outer class, which has to use GetText().
			/// </summary>
			public virtual unsafe string? Text {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Element']/method[@name='getText' and count(parameter)=0]"
				[Register ("getText", "()Ljava/lang/String;", "GetGetTextHandler")]
				get {
					const string __id = "getText.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getCornerPoints on Element.
			/// </summary>
			static Delegate? cb_getCornerPoints;
#pragma warning disable 0169
			static Delegate GetGetCornerPointsHandler ()
			{
				if (cb_getCornerPoints == null)
					cb_getCornerPoints = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCornerPoints);
				return cb_getCornerPoints;
			}

			/// <summary>
			/// NewArray turns the managed Point array from GetCornerPoints into a Java array
			/// reference for Java to return.
			/// </summary>
			static IntPtr n_GetCornerPoints (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Element> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GetCornerPoints ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Element']/method[@name='getCornerPoints' and count(parameter)=0]"
			[Register ("getCornerPoints", "()[Landroid/graphics/Point;", "GetGetCornerPointsHandler")]
			public unsafe virtual global::Android.Graphics.Point []? GetCornerPoints ()
			{
				// The "[" before Landroid/graphics/Point; marks an array of Point, so the
				// signature means no arguments and a Point[] result.
				const string __id = "getCornerPoints.()[Landroid/graphics/Point;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray needs the element type to wrap each Java Point. The cast is needed
				// because GetArray returns a plain Array. TransferLocalRef releases the array
				// reference after conversion.
				return (global::Android.Graphics.Point[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Android.Graphics.Point));
			}

			/// <summary>
			/// The empty connector string means no handler is registered, so Java cannot dispatch
			/// zza to a managed override. The method is also not virtual in C#.
			/// </summary>
			[Register ("zza", "()Ljava/lang/String;", "")]
			protected unsafe string? Zza ()
			{
				const string __id = "zza.()Ljava/lang/String;";
				// A nonvirtual call always runs the zza body declared on Text$Element, even if the
				// Java object's class overrides it.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Line']"
		[global::Android.Runtime.Register ("com/google/mlkit/vision/text/Text$Line", DoNotGenerateAcw=true)]
		public class Line : global::Java.Lang.Object {
			/// <summary>
			/// Class handle of Text$Line, used like the other nested classes' class_ref.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Line's own peer members and method-ID cache, bound to Text$Line.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/google/mlkit/vision/text/Text$Line", typeof (global::Xamarin.Google.MLKit.Vision.Text.Text.Line));

			/// <summary>
			/// Protected wrap constructor. Lines come from TextBlock.Lines.
			/// </summary>
			protected Line (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Native-entry cache for getAngle on Line.
			/// </summary>
			static Delegate? cb_getAngle;
#pragma warning disable 0169
			static Delegate GetGetAngleHandler ()
			{
				if (cb_getAngle == null)
					cb_getAngle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetAngle);
				return cb_getAngle;
			}

			/// <summary>
			/// Returns the possibly overridden Angle of a Line to Java as a raw float.
			/// </summary>
			static float n_GetAngle (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Line> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Angle;
			}
#pragma warning restore 0169

			/// <summary>
			/// Angle of the whole line, fetched through a JNI float call on each read.
			/// </summary>
			public virtual unsafe float Angle {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Line']/method[@name='getAngle' and count(parameter)=0]"
				[Register ("getAngle", "()F", "GetGetAngleHandler")]
				get {
					const string __id = "getAngle.()F";
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Native-entry cache for getBoundingBox on Line.
			/// </summary>
			static Delegate? cb_getBoundingBox;
#pragma warning disable 0169
			static Delegate GetGetBoundingBoxHandler ()
			{
				if (cb_getBoundingBox == null)
					cb_getBoundingBox = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBoundingBox);
				return cb_getBoundingBox;
			}

			/// <summary>
			/// Wraps the managed BoundingBox of a Line as a local reference for Java callers.
			/// </summary>
			static IntPtr n_GetBoundingBox (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Line> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.BoundingBox);
			}
#pragma warning restore 0169

			/// <summary>
			/// Line-level bounding box, nullable like the other levels.
			/// </summary>
			public virtual unsafe global::Android.Graphics.Rect? BoundingBox {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Line']/method[@name='getBoundingBox' and count(parameter)=0]"
				[Register ("getBoundingBox", "()Landroid/graphics/Rect;", "GetGetBoundingBoxHandler")]
				get {
					const string __id = "getBoundingBox.()Landroid/graphics/Rect;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getConfidence on Line.
			/// </summary>
			static Delegate? cb_getConfidence;
#pragma warning disable 0169
			static Delegate GetGetConfidenceHandler ()
			{
				if (cb_getConfidence == null)
					cb_getConfidence = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetConfidence);
				return cb_getConfidence;
			}

			static float n_GetConfidence (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Line> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Confidence;
			}
#pragma warning restore 0169

			/// <summary>
			/// Confidence of the line, read through InvokeVirtualSingleMethod with no reference
			/// handling.
			/// </summary>
			public virtual unsafe float Confidence {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Line']/method[@name='getConfidence' and count(parameter)=0]"
				[Register ("getConfidence", "()F", "GetGetConfidenceHandler")]
				get {
					const string __id = "getConfidence.()F";
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Native-entry cache for getElements, the link from Line down to Element.
			/// </summary>
			static Delegate? cb_getElements;
#pragma warning disable 0169
			static Delegate GetGetElementsHandler ()
			{
				if (cb_getElements == null)
					cb_getElements = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetElements);
				return cb_getElements;
			}

			/// <summary>
			/// Turns the managed Elements list into a Java list reference for an overriding
			/// subclass.
			/// </summary>
			static IntPtr n_GetElements (IntPtr jnienv, IntPtr native__this)
			{
				return global::Android.Runtime.JavaList<global::Xamarin.Google.MLKit.Vision.Text.Text.Element>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Line> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Elements);
			}
#pragma warning restore 0169

			/// <summary>
			/// Elements of this line, wrapped as Text.Element. Each one can be queried further for
			/// its Symbols.
			/// </summary>
			public virtual unsafe IList<global::Xamarin.Google.MLKit.Vision.Text.Text.Element> Elements {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Line']/method[@name='getElements' and count(parameter)=0]"
				[Register ("getElements", "()Ljava/util/List;", "GetGetElementsHandler")]
				get {
					const string __id = "getElements.()Ljava/util/List;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives the list wrapper ownership of the returned reference,
					// as with the other list getters.
					return global::Android.Runtime.JavaList<global::Xamarin.Google.MLKit.Vision.Text.Text.Element>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Native-entry cache for getRecognizedLanguage on Line.
			/// </summary>
			static Delegate? cb_getRecognizedLanguage;
#pragma warning disable 0169
			static Delegate GetGetRecognizedLanguageHandler ()
			{
				if (cb_getRecognizedLanguage == null)
					cb_getRecognizedLanguage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRecognizedLanguage);
				return cb_getRecognizedLanguage;
			}

			static IntPtr n_GetRecognizedLanguage (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Line> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.RecognizedLanguage);
			}
#pragma warning restore 0169

			/// <summary>
			/// Language reported for the line; null when Java returns null.
			/// </summary>
			public virtual unsafe string? RecognizedLanguage {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Line']/method[@name='getRecognizedLanguage' and count(parameter)=0]"
				[Register ("getRecognizedLanguage", "()Ljava/lang/String;", "GetGetRecognizedLanguageHandler")]
				get {
					const string __id = "getRecognizedLanguage.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Line's own getText cache, separate from the same-named fields in the other classes.
			/// </summary>
			static Delegate? cb_getText;
#pragma warning disable 0169
			static Delegate GetGetTextHandler ()
			{
				if (cb_getText == null)
					cb_getText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetText);
				return cb_getText;
			}

			static IntPtr n_GetText (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Line> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Text);
			}
#pragma warning restore 0169

			/// <summary>
			/// Text of the whole line as one managed string, converted from the Java String on each
			/// read.
			/// </summary>
			public virtual unsafe string? Text {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Line']/method[@name='getText' and count(parameter)=0]"
				[Register ("getText", "()Ljava/lang/String;", "GetGetTextHandler")]
				get {
					const string __id = "getText.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getCornerPoints on Line.
			/// </summary>
			static Delegate? cb_getCornerPoints;
#pragma warning disable 0169
			static Delegate GetGetCornerPointsHandler ()
			{
				if (cb_getCornerPoints == null)
					cb_getCornerPoints = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCornerPoints);
				return cb_getCornerPoints;
			}

			static IntPtr n_GetCornerPoints (IntPtr jnienv, IntPtr native__this)
			{
				// Converts the overriding subclass's managed Point array into a Java array for
				// Java callers.
				return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Line> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GetCornerPoints ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Line']/method[@name='getCornerPoints' and count(parameter)=0]"
			[Register ("getCornerPoints", "()[Landroid/graphics/Point;", "GetGetCornerPointsHandler")]
			public unsafe virtual global::Android.Graphics.Point []? GetCornerPoints ()
			{
				const string __id = "getCornerPoints.()[Landroid/graphics/Point;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Same conversion as Element.GetCornerPoints, but it goes through Line's own
				// _members and method ID.
				return (global::Android.Graphics.Point[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Android.Graphics.Point));
			}

			/// <summary>
			/// A non-overridable wrapper, like Element.Zza: the empty connector means no native
			/// entry is registered.
			/// </summary>
			[Register ("zza", "()Ljava/lang/String;", "")]
			protected unsafe string? Zza ()
			{
				const string __id = "zza.()Ljava/lang/String;";
				// Always calls the zza implementation declared on Text$Line.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Symbol']"
		[global::Android.Runtime.Register ("com/google/mlkit/vision/text/Text$Symbol", DoNotGenerateAcw=true)]
		public class Symbol : global::Java.Lang.Object {
			/// <summary>
			/// Class handle of Text$Symbol.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Symbol's peer members, bound to Text$Symbol, with their own method-ID cache.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/google/mlkit/vision/text/Text$Symbol", typeof (global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol));

			/// <summary>
			/// Protected wrap constructor. Symbols are only reached through Element.Symbols.
			/// </summary>
			protected Symbol (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Native-entry cache for getAngle on Symbol.
			/// </summary>
			static Delegate? cb_getAngle;
#pragma warning disable 0169
			static Delegate GetGetAngleHandler ()
			{
				if (cb_getAngle == null)
					cb_getAngle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetAngle);
				return cb_getAngle;
			}

			/// <summary>
			/// Hands Java the possibly overridden Angle of a Symbol.
			/// </summary>
			static float n_GetAngle (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Angle;
			}
#pragma warning restore 0169

			/// <summary>
			/// Angle of a single symbol, read on every access.
			/// </summary>
			public virtual unsafe float Angle {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Symbol']/method[@name='getAngle' and count(parameter)=0]"
				[Register ("getAngle", "()F", "GetGetAngleHandler")]
				get {
					const string __id = "getAngle.()F";
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Native-entry cache for getBoundingBox on Symbol.
			/// </summary>
			static Delegate? cb_getBoundingBox;
#pragma warning disable 0169
			static Delegate GetGetBoundingBoxHandler ()
			{
				if (cb_getBoundingBox == null)
					cb_getBoundingBox = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBoundingBox);
				return cb_getBoundingBox;
			}

			static IntPtr n_GetBoundingBox (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.BoundingBox);
			}
#pragma warning restore 0169

			/// <summary>
			/// Symbol-level bounding box as an Android Rect, or null.
			/// </summary>
			public virtual unsafe global::Android.Graphics.Rect? BoundingBox {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Symbol']/method[@name='getBoundingBox' and count(parameter)=0]"
				[Register ("getBoundingBox", "()Landroid/graphics/Rect;", "GetGetBoundingBoxHandler")]
				get {
					const string __id = "getBoundingBox.()Landroid/graphics/Rect;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getConfidence on Symbol.
			/// </summary>
			static Delegate? cb_getConfidence;
#pragma warning disable 0169
			static Delegate GetGetConfidenceHandler ()
			{
				if (cb_getConfidence == null)
					cb_getConfidence = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetConfidence);
				return cb_getConfidence;
			}

			static float n_GetConfidence (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Confidence;
			}
#pragma warning restore 0169

			/// <summary>
			/// Confidence for one symbol, returned as the raw float from Java.
			/// </summary>
			public virtual unsafe float Confidence {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Symbol']/method[@name='getConfidence' and count(parameter)=0]"
				[Register ("getConfidence", "()F", "GetGetConfidenceHandler")]
				get {
					const string __id = "getConfidence.()F";
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				}
			}

			/// <summary>
			/// Native-entry cache for getRecognizedLanguage on Symbol.
			/// </summary>
			static Delegate? cb_getRecognizedLanguage;
#pragma warning disable 0169
			static Delegate GetGetRecognizedLanguageHandler ()
			{
				if (cb_getRecognizedLanguage == null)
					cb_getRecognizedLanguage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRecognizedLanguage);
				return cb_getRecognizedLanguage;
			}

			static IntPtr n_GetRecognizedLanguage (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.RecognizedLanguage);
			}
#pragma warning restore 0169

			/// <summary>
			/// Language reported for the symbol, converted through GetString.
			/// </summary>
			public virtual unsafe string? RecognizedLanguage {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Symbol']/method[@name='getRecognizedLanguage' and count(parameter)=0]"
				[Register ("getRecognizedLanguage", "()Ljava/lang/String;", "GetGetRecognizedLanguageHandler")]
				get {
					const string __id = "getRecognizedLanguage.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Symbol's own getText cache.
			/// </summary>
			static Delegate? cb_getText;
#pragma warning disable 0169
			static Delegate GetGetTextHandler ()
			{
				if (cb_getText == null)
					cb_getText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetText);
				return cb_getText;
			}

			static IntPtr n_GetText (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Text);
			}
#pragma warning restore 0169

			/// <summary>
			/// Text of this symbol. Symbol exposes no child list, so this is the finest text
			/// available in the tree.
			/// </summary>
			public virtual unsafe string? Text {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Symbol']/method[@name='getText' and count(parameter)=0]"
				[Register ("getText", "()Ljava/lang/String;", "GetGetTextHandler")]
				get {
					const string __id = "getText.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getCornerPoints on Symbol.
			/// </summary>
			static Delegate? cb_getCornerPoints;
#pragma warning disable 0169
			static Delegate GetGetCornerPointsHandler ()
			{
				if (cb_getCornerPoints == null)
					cb_getCornerPoints = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCornerPoints);
				return cb_getCornerPoints;
			}

			static IntPtr n_GetCornerPoints (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.Symbol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GetCornerPoints ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.Symbol']/method[@name='getCornerPoints' and count(parameter)=0]"
			[Register ("getCornerPoints", "()[Landroid/graphics/Point;", "GetGetCornerPointsHandler")]
			public unsafe virtual global::Android.Graphics.Point []? GetCornerPoints ()
			{
				// The key matches the other levels' getCornerPoints, but it is looked up through
				// Symbol's _members, so it resolves on Text$Symbol.
				const string __id = "getCornerPoints.()[Landroid/graphics/Point;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (global::Android.Graphics.Point[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Android.Graphics.Point));
			}

			/// <summary>
			/// Protected, non-virtual wrapper that Java cannot redirect to a managed override.
			/// </summary>
			[Register ("zza", "()Ljava/lang/String;", "")]
			protected unsafe string? Zza ()
			{
				const string __id = "zza.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.TextBlock']"
		[global::Android.Runtime.Register ("com/google/mlkit/vision/text/Text$TextBlock", DoNotGenerateAcw=true)]
		public class TextBlock : global::Java.Lang.Object {
			/// <summary>
			/// Class handle of Text$TextBlock.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// TextBlock's peer members. TextBlock binds no getAngle or getConfidence, so those are
			/// not available at this level.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/google/mlkit/vision/text/Text$TextBlock", typeof (global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock));

			/// <summary>
			/// Protected wrap constructor. Blocks come from Text.TextBlocks.
			/// </summary>
			protected TextBlock (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Native-entry cache for getBoundingBox on TextBlock.
			/// </summary>
			static Delegate? cb_getBoundingBox;
#pragma warning disable 0169
			static Delegate GetGetBoundingBoxHandler ()
			{
				if (cb_getBoundingBox == null)
					cb_getBoundingBox = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBoundingBox);
				return cb_getBoundingBox;
			}

			static IntPtr n_GetBoundingBox (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.BoundingBox);
			}
#pragma warning restore 0169

			/// <summary>
			/// Bounding box around the whole block; nullable.
			/// </summary>
			public virtual unsafe global::Android.Graphics.Rect? BoundingBox {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.TextBlock']/method[@name='getBoundingBox' and count(parameter)=0]"
				[Register ("getBoundingBox", "()Landroid/graphics/Rect;", "GetGetBoundingBoxHandler")]
				get {
					const string __id = "getBoundingBox.()Landroid/graphics/Rect;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Rect> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getLines, the link from TextBlock down to Line.
			/// </summary>
			static Delegate? cb_getLines;
#pragma warning disable 0169
			static Delegate GetGetLinesHandler ()
			{
				if (cb_getLines == null)
					cb_getLines = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLines);
				return cb_getLines;
			}

			/// <summary>
			/// Converts the managed Lines list into a Java list reference for Java callers of an
			/// overriding subclass.
			/// </summary>
			static IntPtr n_GetLines (IntPtr jnienv, IntPtr native__this)
			{
				return global::Android.Runtime.JavaList<global::Xamarin.Google.MLKit.Vision.Text.Text.Line>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Lines);
			}
#pragma warning restore 0169

			/// <summary>
			/// Lines of this block, each wrapped as Text.Line. Together with TextBlocks, Elements
			/// and Symbols, this forms the four-step walk down the result tree.
			/// </summary>
			public virtual unsafe IList<global::Xamarin.Google.MLKit.Vision.Text.Text.Line> Lines {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.TextBlock']/method[@name='getLines' and count(parameter)=0]"
				[Register ("getLines", "()Ljava/util/List;", "GetGetLinesHandler")]
				get {
					const string __id = "getLines.()Ljava/util/List;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaList<global::Xamarin.Google.MLKit.Vision.Text.Text.Line>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Native-entry cache for getRecognizedLanguage on TextBlock.
			/// </summary>
			static Delegate? cb_getRecognizedLanguage;
#pragma warning disable 0169
			static Delegate GetGetRecognizedLanguageHandler ()
			{
				if (cb_getRecognizedLanguage == null)
					cb_getRecognizedLanguage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRecognizedLanguage);
				return cb_getRecognizedLanguage;
			}

			static IntPtr n_GetRecognizedLanguage (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.RecognizedLanguage);
			}
#pragma warning restore 0169

			/// <summary>
			/// Language reported for the block; null when Java returns null.
			/// </summary>
			public virtual unsafe string? RecognizedLanguage {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.TextBlock']/method[@name='getRecognizedLanguage' and count(parameter)=0]"
				[Register ("getRecognizedLanguage", "()Ljava/lang/String;", "GetGetRecognizedLanguageHandler")]
				get {
					const string __id = "getRecognizedLanguage.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// TextBlock's own getText cache.
			/// </summary>
			static Delegate? cb_getText;
#pragma warning disable 0169
			static Delegate GetGetTextHandler ()
			{
				if (cb_getText == null)
					cb_getText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetText);
				return cb_getText;
			}

			static IntPtr n_GetText (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Text);
			}
#pragma warning restore 0169

			/// <summary>
			/// Text of the block as one string; the Java object supplies it directly.
			/// </summary>
			public virtual unsafe string? Text {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.TextBlock']/method[@name='getText' and count(parameter)=0]"
				[Register ("getText", "()Ljava/lang/String;", "GetGetTextHandler")]
				get {
					const string __id = "getText.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Native-entry cache for getCornerPoints on TextBlock.
			/// </summary>
			static Delegate? cb_getCornerPoints;
#pragma warning disable 0169
			static Delegate GetGetCornerPointsHandler ()
			{
				if (cb_getCornerPoints == null)
					cb_getCornerPoints = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCornerPoints);
				return cb_getCornerPoints;
			}

			static IntPtr n_GetCornerPoints (IntPtr jnienv, IntPtr native__this)
			{
				// Converts the managed Point array back to a Java Point[] reference for Java
				// callers.
				return JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Xamarin.Google.MLKit.Vision.Text.Text.TextBlock> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.GetCornerPoints ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mlkit.vision.text']/class[@name='Text.TextBlock']/method[@name='getCornerPoints' and count(parameter)=0]"
			[Register ("getCornerPoints", "()[Landroid/graphics/Point;", "GetGetCornerPointsHandler")]
			public unsafe virtual global::Android.Graphics.Point []? GetCornerPoints ()
			{
				const string __id = "getCornerPoints.()[Landroid/graphics/Point;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The Point element type passed to GetArray decides how each entry is wrapped. The
				// cast restores the typed array.
				return (global::Android.Graphics.Point[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Android.Graphics.Point));
			}

			/// <summary>
			/// Protected wrapper with no connector, so Java cannot redirect it to a managed
			/// override, as on the other three levels.
			/// </summary>
			[Register ("zza", "()Ljava/lang/String;", "")]
			protected unsafe string? Zza ()
			{
				const string __id = "zza.()Ljava/lang/String;";
				// GetString converts and releases the returned reference; a null Java string
				// yields null.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
