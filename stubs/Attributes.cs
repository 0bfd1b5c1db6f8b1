// Plain stand-in for the attributes of the Unity engine and NaughtyAttributes: markers only.
using System;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }
}

namespace NaughtyAttributes
{
    public class ReadOnlyAttribute : Attribute
    {
    }
}
