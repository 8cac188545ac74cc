// Stand-in for JsonNet.ContractResolvers.PrivateSetterContractResolver: a Json.NET contract
// resolver that lets Json.NET write properties whose setter is private (or protected/internal).
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace JsonNet.ContractResolvers
{
    public partial class PrivateSetterContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var jsonProperty = base.CreateProperty(member, memberSerialization);
            if (!jsonProperty.Writable && member is PropertyInfo property)
            {
                jsonProperty.Writable = property.GetSetMethod(true) != null;
            }
            return jsonProperty;
        }
    }
}
