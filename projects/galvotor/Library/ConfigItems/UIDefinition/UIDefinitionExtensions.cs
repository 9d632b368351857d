/*
 * Provides fluent helpers that build a UIDefinitionHolder tree. AddGroup and AddElement create a
 * child node, hang it under the receiver and return the child, so calls can nest. AddReadRole,
 * AddEditRole and AddUseLocking change the receiver itself and return it for chaining. AddElement
 * first searches the receiver's subtree for a node with the same property type and name and reuses
 * it, so adding the same element twice gives one node.
 */
using System.Linq.Expressions;
using System.Reflection;
using galvotor.Library.ConfigItems.Config;
using galvotor.Library.Generics;

namespace galvotor.Library.ConfigItems.UIDefinition
{
    public static class UIDefinitionExtensions
    {
        /// <summary>
        /// Links the child under the parent and returns the parent. With a null parent nothing is
        /// linked and the child comes back. The ref parameters are never reassigned, and every
        /// caller ignores the result.
        /// </summary>
        private static UIDefinitionHolder addChild(ref UIDefinitionHolder parent, ref UIDefinitionHolder child)
        {
            if (parent == null)
            {
                return child;
            }

            parent.Children.Add(child);
            child.Parent = parent;
            return parent;
        }

        public static UIDefinitionHolder AddGroup(this UIDefinitionHolder value, string displayName)
        {
            UIDefinitionHolder theChild = new UIDefinitionHolder();
            theChild.DisplayName = displayName;
            theChild.IsGroup = true;

            addChild(ref value, ref theChild);

            return theChild;
        }

        /// <summary>
        /// Records the property picked by the expression in LanguageDisplayName and leaves
        /// DisplayName unset, unlike the string overload.
        /// </summary>
        public static UIDefinitionHolder AddGroup<T>(this UIDefinitionHolder value, Expression<System.Func<T, object>> displayName)
        {
            UIDefinitionHolder theChild = new UIDefinitionHolder();

            theChild.LanguageDisplayName = ReflectionHelper.GetPropertyInfoFromExpression(displayName);
            addChild(ref value, ref theChild);
            theChild.IsGroup = true;

            return theChild;
        }

        /// <summary>
        /// Looks in the receiver's subtree for a node matching the property's type full name and
        /// name. A new node, named after the property and linked under the receiver, is made only
        /// when none matches. The receiver must not be null, since GetDefinition is called on it
        /// first, whereas AddGroup accepts a null receiver.
        /// </summary>
        public static UIDefinitionHolder AddElement<T>(this UIDefinitionHolder value, Expression<System.Func<T, IConfigItem>> element)
        {
            var property = ReflectionHelper.GetPropertyInfoFromExpression(element);
            UIDefinitionHolder theChild = value.GetDefinition(property);

            if (theChild == null)
            {
                theChild = new UIDefinitionHolder();
                theChild.Property = property;
                theChild.ObjectType = property.PropertyType.FullName;
                theChild.PropertyName = property.Name;
                theChild.LanguageDisplayName = property;
                addChild(ref value, ref theChild);
            }

            return theChild;
        }

        /// <summary>
        /// Works like the expression overload but takes a PropertyInfo that is already in hand.
        /// </summary>
        public static UIDefinitionHolder AddElement(this UIDefinitionHolder value, PropertyInfo property)
        {
            UIDefinitionHolder theChild = value.GetDefinition(property);

            if (theChild == null)
            {
                theChild = new UIDefinitionHolder();
                theChild.Property = property;
                theChild.ObjectType = property.PropertyType.FullName;
                theChild.PropertyName = property.Name;
                theChild.LanguageDisplayName = property;
                addChild(ref value, ref theChild);
            }

            return theChild;
        }
        
        /// <summary>
        /// Adds the role only once, so repeated calls with the same role leave a single entry.
        /// </summary>
        public static UIDefinitionHolder AddReadRole(this UIDefinitionHolder value, string role)
        {
            if (!value.ReadonlyRights.Contains(role))
            {
                value.ReadonlyRights.Add(role);
            }

            return value;
        }

        public static UIDefinitionHolder AddEditRole(this UIDefinitionHolder value, string role)
        {
            if (!value.EditRights.Contains(role))
            {
                value.EditRights.Add(role);
            }

            return value;
        }

        public static UIDefinitionHolder AddUseLocking(this UIDefinitionHolder value, bool useLocking = true)
        {
            value.UseLocking = useLocking;
            return value;
        }
    }
}
