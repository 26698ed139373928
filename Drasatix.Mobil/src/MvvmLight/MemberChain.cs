using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>
    /// A lambda body taken apart into a root (the captured activity, fragment or closure the
    /// expression starts from) and the members read from it in turn.
    /// </summary>
    internal sealed class MemberChain
    {
        private readonly object Root;
        public readonly MemberInfo[] Members;

        public MemberChain(LambdaExpression lambda)
        {
            var body = lambda.Body;
            var members = new List<MemberInfo>();
            while (body is MemberExpression member)
            {
                members.Insert(0, member.Member);
                body = member.Expression;
            }

            if (members.Count == 0 || !(body is ConstantExpression constant))
            {
                throw new ArgumentException("A binding expression must read a property or field of a captured object: " + lambda);
            }

            Members = members.ToArray();
            Root = constant.Value;
        }

        private MemberInfo Last => Members[Members.Length - 1];

        public string LastName => Last.Name;

        /// <summary>
        /// The objects the members are read from: [0] is the root, [i] the owner of Members[i].
        /// Shorter than Members when a link is null.
        /// </summary>
        public List<object> Owners()
        {
            var owners = new List<object>();
            object current = Root;
            for (int i = 0; i < Members.Length && current != null; i++)
            {
                owners.Add(current);
                if (i < Members.Length - 1)
                {
                    current = GetValue(Members[i], current);
                }
            }
            return owners;
        }

        /// <summary>The owner of the last member, or null when the chain is broken.</summary>
        public object LastOwner()
        {
            var owners = Owners();
            return owners.Count == Members.Length ? owners[Members.Length - 1] : null;
        }

        /// <summary>False when a link before the last member is null.</summary>
        public bool TryGetValue(out object value)
        {
            object owner = LastOwner();
            value = owner != null ? GetValue(Last, owner) : null;
            return owner != null;
        }

        /// <summary>Does nothing when a link before the last member is null.</summary>
        public void SetValue(object value)
        {
            object owner = LastOwner();
            if (owner == null)
            {
                return;
            }
            if (Last is PropertyInfo property)
            {
                property.SetValue(owner, value);
            }
            else
            {
                ((FieldInfo)Last).SetValue(owner, value);
            }
        }

        private static object GetValue(MemberInfo member, object owner)
        {
            return member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member).GetValue(owner);
        }
    }
}
