/*
 * Holds a key's data type and name; the constructor stores the name in value.
 */
using System;

namespace SocialMap.Connector.MsSql.Helper
{
    internal class SM_PrimaryKey
    {
        public SM_PrimaryKey(Type dataType, String name)
        {
            this.value = name;
            this.dataType = dataType;
        }

        public Type dataType { get; set; }

        public String value { get; set; }
    }
}
