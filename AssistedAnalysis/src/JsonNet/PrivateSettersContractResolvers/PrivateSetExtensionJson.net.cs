/*
 * Json.NET contract resolvers that let deserialization fill properties whose set accessor is not
 * public. Two resolvers re-check each member the base marked read-only and make it writable when
 * reflection finds any setter, including a private one; the camel-case variant keeps camel-cased
 * names while doing this. The getter-and-setter variant replaces member discovery: it gathers
 * public and non-public instance properties with both accessors, plus all instance fields, and
 * forces every one to be readable and writable. An internal extension offers the same setter test
 * as a standalone check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonNet.PrivateSettersContractResolvers {
  public class PrivateSetterContractResolver : DefaultContractResolver {
    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
      var prop = base.CreateProperty(member, memberSerialization);

      // Only members the base judged read-only are reconsidered; GetSetMethod(true) also returns
      // non-public setters, so a private set turns writing on, while a getter-only property or a
      // field (the cast gives null) ends up not writable.
      if (!prop.Writable) {
        var property = member as PropertyInfo;
        var hasPrivateSetter = property?.GetSetMethod(true) != null;
        prop.Writable = hasPrivateSetter;
      }

      return prop;
    }

    protected override JsonConverter ResolveContractConverter(Type objectType) {
      return base.ResolveContractConverter(objectType);
    }
  }

  public class PrivateGetterAndSetterContractResolver : DefaultContractResolver {
    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
      var prop = base.CreateProperty(member, memberSerialization);

      if (!prop.Writable) {
        var property = member as PropertyInfo;
        var hasPrivateSetter = property?.GetSetMethod(true) != null;
        prop.Writable = hasPrivateSetter;
      }

      return prop;
    }

    /// <summary>
    /// Member discovery is done here instead of by the base, so visibility and serialization
    /// attributes do not filter which members appear; base.CreateProperty is called non-virtually,
    /// so the CreateProperty override above is not applied on this path.
    /// </summary>
    protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization) {
      var props = type
          .GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
          .Where(p => p.CanRead && p.CanWrite)
          .Select(p => base.CreateProperty(p, memberSerialization))
          .Union(type
              .GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
              .Select(f => base.CreateProperty(f, memberSerialization)));

      var list = props.ToList();

      // Both flags are forced on for every gathered member, so any property or field, public or
      // not, is both read when serializing and written when deserializing.
      list.ForEach(p => {
        p.Writable = true;
        p.Readable = true;
      });

      return list;
    }
  }

  public class PrivateSetterCamelCasePropertyNamesContractResolver : CamelCasePropertyNamesContractResolver {
    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
      var prop = base.CreateProperty(member, memberSerialization);

      if (!prop.Writable) {
        var property = member as PropertyInfo;
        var hasPrivateSetter = property?.GetSetMethod(true) != null;
        prop.Writable = hasPrivateSetter;
      }

      return prop;
    }
  }

  internal static class MemberInfoExtensions {
    /// <summary>
    /// True only for a property with a set accessor of any visibility; fields, methods and
    /// getter-only properties give false.
    /// </summary>
    internal static bool IsPropertyWithSetter(this MemberInfo member) {
      var property = member as PropertyInfo;
      var hasPrivateSetter = property?.GetSetMethod(true) != null;
      return hasPrivateSetter;
    }

  }
}
