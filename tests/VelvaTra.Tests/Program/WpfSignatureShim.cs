using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace VelvaTra.Tests.Program
{
    /// <summary>
    /// WPF does not exist on Linux. The program's classes override members whose signatures name WPF
    /// types (Interactor.Init(Window), Bootstrapper.CreateShell() : DependencyObject), so loading
    /// those classes needs the WPF assemblies' type names even though the tests run no WPF code.
    /// When a WPF assembly can't be found, this hands the loader an empty assembly of that name
    /// holding just those type names; running any WPF code still fails.
    /// </summary>
    internal static class WpfSignatureShim
    {
        private static readonly Dictionary<string, string[]> TypeNames = new Dictionary<string, string[]>
        {
            ["PresentationFramework"] = new[] { "System.Windows.Window" },
            ["WindowsBase"] = new[] { "System.Windows.DependencyObject" },
        };

        private static readonly Dictionary<string, Assembly> Shims = new Dictionary<string, Assembly>();

        [ModuleInitializer]
        internal static void Register()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string name = new AssemblyName(args.Name).Name;
                if (!TypeNames.TryGetValue(name, out string[] typeNames))
                    return null;
                lock (Shims)
                {
                    if (!Shims.TryGetValue(name, out Assembly shim))
                    {
                        var builder = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Run);
                        ModuleBuilder module = builder.DefineDynamicModule(name);
                        foreach (string typeName in typeNames)
                            module.DefineType(typeName, TypeAttributes.Public | TypeAttributes.Class).CreateType();
                        Shims[name] = shim = builder;
                    }
                    return shim;
                }
            };
        }
    }
}
