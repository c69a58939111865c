// Stand-in for Sirenix.OdinInspector (Odin Inspector, editor-only attributes): ValueDropdownAttribute.
using System;

namespace Sirenix.OdinInspector
{
    /// <summary>Editor hint: the field's value is picked from the list returned by the named member.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ValueDropdownAttribute : Attribute
    {
        public string MemberName;
        public ValueDropdownAttribute(string memberName) { MemberName = memberName; }
    }
}
