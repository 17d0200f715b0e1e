// Part of the Android host stand-in: a picked or captured file whose content reads from its path,
// as Android's part of MAUI Essentials reads it. That part is an internal virtual member of
// FileBase, so it is filled in by a small type emitted at run time, allowed to see it.
using System.Reflection;
using System.Reflection.Emit;
using Microsoft.Maui.Storage;

namespace AndroidHost;

public static class HostFileResult
{
    private static readonly Lazy<Type> _type = new(Emit);

    public static FileResult Create(string path, string contentType) => (FileResult)Activator.CreateInstance(_type.Value, path, contentType)!;

    public static Task<Stream> OpenRead(string path) => Task.FromResult<Stream>(File.OpenRead(path));

    private static Type Emit()
    {
        var assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("AndroidHost.Files"), AssemblyBuilderAccess.Run);
        var module = assembly.DefineDynamicModule("AndroidHost.Files");

        // The runtime lets an assembly carrying this attribute reach the named assembly's internals.
        var attribute = module.DefineType("System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute", TypeAttributes.Public, typeof(Attribute));
        var attributeConstructor = attribute.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, [typeof(string)]);
        var il = attributeConstructor.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Call, typeof(Attribute).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, Type.EmptyTypes)!);
        il.Emit(OpCodes.Ret);
        assembly.SetCustomAttribute(new CustomAttributeBuilder(attribute.CreateType().GetConstructor([typeof(string)])!, [typeof(FileBase).Assembly.GetName().Name!]));

        var type = module.DefineType("AndroidHost.Files.PathFileResult", TypeAttributes.Public | TypeAttributes.Sealed, typeof(FileResult));
        var constructor = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, [typeof(string), typeof(string)]);
        il = constructor.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Ldarg_2);
        il.Emit(OpCodes.Call, typeof(FileResult).GetConstructor([typeof(string), typeof(string)])!);
        il.Emit(OpCodes.Ret);

        var baseMethod = typeof(FileBase).GetMethod("PlatformOpenReadAsync", BindingFlags.Instance | BindingFlags.NonPublic)!;
        var method = type.DefineMethod(baseMethod.Name, MethodAttributes.Assembly | MethodAttributes.Virtual | MethodAttributes.HideBySig, typeof(Task<Stream>), Type.EmptyTypes);
        il = method.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Call, typeof(FileBase).GetProperty(nameof(FileBase.FullPath))!.GetMethod!);
        il.Emit(OpCodes.Call, typeof(HostFileResult).GetMethod(nameof(OpenRead))!);
        il.Emit(OpCodes.Ret);
        type.DefineMethodOverride(method, baseMethod);
        return type.CreateType();
    }
}
