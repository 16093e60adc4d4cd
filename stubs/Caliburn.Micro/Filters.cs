// Stand-in for the Caliburn.Micro Filters recipe (Caliburn.Micro.Recipes.Filters.Framework).
// The recipe applies filter attributes such as Async when an action message invokes a method;
// this stand-in has no action messages, so there is nothing to hook and [Async] methods run as
// they are called.
using System;

namespace Caliburn.Micro.Recipes.Filters.Framework
{
    public static class FilterFrameworkCoreCustomization
    {
        public static void Hook()
        {
        }
    }

    /// <summary>Marks an action to be run in the background.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AsyncAttribute : Attribute
    {
    }
}
