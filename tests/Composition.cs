using System;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Reflection;

namespace IXVEVO.ZENLELIX.Tests
{
    /// <summary>
    /// MEF catalogs as the shell's bootstrapper builds them, one for each assembly, less the types
    /// that cannot load here: those that derive from WPF types, which Mono does not have.
    /// </summary>
    static class Composition
    {
        public static ComposablePartCatalog Catalog(Assembly assembly, params Type[] leftOut)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            return new TypeCatalog(types.Except(leftOut).Where(Loads));
        }

        static bool Loads(Type type)
        {
            try
            {
                type.GetMembers();
                return true;
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }
    }
}
