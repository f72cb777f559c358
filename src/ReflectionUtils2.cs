using System;
using System.Collections.Generic;
using System.Reflection;

public static class ReflectionUtils2
{
    /// <summary>
    /// Concrete classes in asm that derive from or implement baseType, in declaration order.
    /// </summary>
    public static List<Type> GetDerivedTypes(Type baseType, Assembly asm)
    {
        List<Type> list = new List<Type>();
        foreach (Type type in asm.GetTypes())
        {
            if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters
                && type != baseType && baseType.IsAssignableFrom(type))
            {
                list.Add(type);
            }
        }
        return list;
    }
}
