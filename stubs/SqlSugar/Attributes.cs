// Replaces SqlSugar, which this project's NuGet registry does not serve: the attributes that map
// entities to tables.
using System;

namespace SqlSugar
{
    /// <summary>
    /// Names the connection config whose database holds the entity's table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TenantAttribute : Attribute
    {
        public TenantAttribute(string configId)
        {
            ConfigId = configId;
        }

        public string ConfigId { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SugarColumnAttribute : Attribute
    {
        public bool IsPrimaryKey { get; set; }

        /// <summary>
        /// The database numbers the column, so inserts leave it out.
        /// </summary>
        public bool IsIdentity { get; set; }
    }

    public enum NavigateType
    {
        OneToMany
    }

    /// <summary>
    /// A list of child rows whose column <see cref="Name"/> holds this entity's primary key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NavigateAttribute : Attribute
    {
        public NavigateAttribute(NavigateType navigateType, string name)
        {
            NavigateType = navigateType;
            Name = name;
        }

        public NavigateType NavigateType { get; }

        public string Name { get; }
    }
}
