// The app's fork of MVVM Light's Android layer: reads and writes a binding expression's member chain (e.g. () => MainVM.Orders).
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>
    /// A lambda body taken apart into a root (the innermost expression that is not a member
    /// access, usually the captured activity or fragment) and the members read from it in turn.
    /// </summary>
    internal sealed class MemberChain
    {
        private readonly Func<object> Root;
        public readonly MemberInfo[] Members;

        public MemberChain(LambdaExpression lambda)
        {
            var body = lambda.Body;
            while (body.NodeType == ExpressionType.Convert || body.NodeType == ExpressionType.ConvertChecked)
            {
                body = ((UnaryExpression)body).Operand;
            }

            var members = new List<MemberInfo>();
            while (body is MemberExpression member)
            {
                members.Insert(0, member.Member);
                body = member.Expression;
            }

            if (members.Count == 0)
            {
                throw new ArgumentException("A binding expression must end in a property or field: " + lambda);
            }

            Members = members.ToArray();
            if (body == null)
            {
                Root = () => null;
            }
            else if (body is ConstantExpression constant)
            {
                var value = constant.Value;
                Root = () => value;
            }
            else
            {
                Root = Expression.Lambda<Func<object>>(Expression.Convert(body, typeof(object))).Compile();
            }
        }

        public string LastName => Members[Members.Length - 1].Name;

        /// <summary>
        /// The objects the members are read from: [0] is the root, [i] the owner of Members[i].
        /// Shorter than Members when a link is null (a static member's owner is null too).
        /// </summary>
        public List<object> Owners()
        {
            var owners = new List<object>();
            object current = Root();
            for (int i = 0; i < Members.Length; i++)
            {
                if (current == null && !IsStatic(Members[i]))
                {
                    break;
                }
                owners.Add(current);
                if (i < Members.Length - 1)
                {
                    current = GetValue(Members[i], current);
                }
            }
            return owners;
        }

        /// <summary>False when a link before the last member is null.</summary>
        public bool TryGetValue(out object value)
        {
            var owners = Owners();
            if (owners.Count < Members.Length)
            {
                value = null;
                return false;
            }
            value = GetValue(Members[Members.Length - 1], owners[Members.Length - 1]);
            return true;
        }

        /// <summary>The owner of the last member, or null when the chain is broken.</summary>
        public object LastOwner()
        {
            var owners = Owners();
            return owners.Count == Members.Length ? owners[Members.Length - 1] : null;
        }

        public bool TrySetValue(object value)
        {
            var owners = Owners();
            if (owners.Count < Members.Length)
            {
                return false;
            }
            var last = Members[Members.Length - 1];
            var owner = owners[Members.Length - 1];
            if (last is PropertyInfo property)
            {
                property.SetValue(owner, value);
            }
            else
            {
                ((FieldInfo)last).SetValue(owner, value);
            }
            return true;
        }

        private static object GetValue(MemberInfo member, object owner)
        {
            return member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member).GetValue(owner);
        }

        private static bool IsStatic(MemberInfo member)
        {
            return member is PropertyInfo property ? property.GetMethod.IsStatic : ((FieldInfo)member).IsStatic;
        }
    }
}
