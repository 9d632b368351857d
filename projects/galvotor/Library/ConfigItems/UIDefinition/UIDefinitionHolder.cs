/*
 * Builds a tree describing how config properties appear in the UI. The nodes are groups and
 * elements that carry captions, the property they stand for, visibility, locking and the roles
 * allowed to read or edit them. GetDefinition finds a property's node by a depth-first search on
 * property type name and property name. Evaluate turns a node's roles and the user's roles into
 * NotVisible, Visible or Editable, and falls back to an enclosing group when the node has no roles
 * of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Library.ConfigItems.Config;

namespace galvotor.Library.ConfigItems.UIDefinition
{
    public class UIDefinitionHolder
    {
        private string displayName;
        private PropertyInfo languageDisplayName;
        private string objectType;
        private string propertyName;
        private PropertyInfo property;
        private bool useLocking;
        private List<string> readonlyRights;
        private List<string> editRights;
        private bool isGroup;
        /// <summary>
        /// This defaults to true, so a node is visible until switched off.
        /// </summary>
        private bool isVisible = true;
        private UIDefinitionHolder parent;
        private List<UIDefinitionHolder> children;
        private string condition;

        public UIDefinitionHolder()
        {
        }

        public string DisplayName
        {
            get { return this.displayName; }
            set { this.displayName = value; }
        }

        public PropertyInfo LanguageDisplayName
        {
            get { return this.languageDisplayName; }
            set { this.languageDisplayName = value; }
        }

        public string ObjectType
        {
            get { return this.objectType; }
            set { this.objectType = value; }
        }

        public string PropertyName
        {
            get { return this.propertyName; }
            set { this.propertyName = value; }
        }

        public PropertyInfo Property
        {
            get { return this.property; }
            set { this.property = value; }
        }

        public bool UseLocking
        {
            get { return this.useLocking; }
            set { this.useLocking = value; }
        }

        public List<string> ReadonlyRights
        {
            // The list is created on first read, so roles can be added without a null check;
            // setting it to null makes the next read create a fresh empty list.
            get { return this.readonlyRights ?? (this.readonlyRights = new List<string>()); }
            set { this.readonlyRights = value; }
        }

        public List<string> EditRights
        {
            get { return this.editRights ?? (this.editRights = new List<string>()); }
            set { this.editRights = value; }
        }

        public bool IsGroup
        {
            get { return this.isGroup; }
            set { this.isGroup = value; }
        }

        public UIDefinitionHolder Parent
        {
            get { return this.parent; }
            set { this.parent = value; }
        }

        public List<UIDefinitionHolder> Children
        {
            // Like the rights lists, this is created lazily, and because GetDefinition reads it, a
            // leaf gains an empty list on its first search.
            get { return this.children ?? (this.children = new List<UIDefinitionHolder>()); }
            set { this.children = value; }
        }

        public string Condition
        {
            get { return this.condition; }
            set { this.condition = value; }
        }

        public UIDefinitionHolder GetDefinition(PropertyInfo property)
        {
            // Matching uses the property type's full name and the property name, not the
            // PropertyInfo itself, so same-named properties of the same type on different classes
            // find the same node.
            return this.GetDefinition(property.PropertyType.FullName, property.Name);
        }

        public UIDefinitionHolder GetDefinition(string objectType, string propertyName)
        {
            UIDefinitionHolder definition = null;

            // The search checks the receiver before its children and stops at the first match in
            // child order, so a later duplicate is never returned.
            if (this.ObjectType == objectType && this.PropertyName == propertyName)
            {
                definition = this;
            }
            else
            {
                foreach (UIDefinitionHolder child in this.Children)
                {
                    definition = child.GetDefinition(objectType, propertyName);

                    if (definition != null)
                        break;
                }
            }

            return definition;
        }

        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }

        /// <summary>
        /// When CountMoreThenZero holds for either rights list, a matching edit role gives
        /// Editable, otherwise a matching read role gives Visible, and otherwise the result is
        /// NotVisible. If neither list qualifies, a node under a group takes the group's result,
        /// recursing up through groups, and a node without a group parent is Editable. For example,
        /// an element with no roles under a group whose EditRights hold "admin" is Editable for a
        /// user holding "admin" and NotVisible for other users. A hidden node is always NotVisible.
        /// </summary>
        public UIElementState Evaluate(List<string> userRights)
        {
            var state = UIElementState.NotVisible;

            if (this.IsVisible)
            {
                if (this.EditRights.CountMoreThenZero() || this.ReadonlyRights.CountMoreThenZero())
                {
                    if (this.EditRights.Where(x => userRights.Contains(x)).Any())
                        state = UIElementState.Editable;
                    else if (this.ReadonlyRights.Where(x => userRights.Contains(x)).Any())
                        state = UIElementState.Visible;
                    else
                        state = UIElementState.NotVisible;
                } else
                {
                    // Only a group parent is consulted, so an element whose parent is not a group
                    // is Editable even if that parent has roles.
                    if (this.Parent != null && this.Parent.IsGroup)
                    {
                        return this.Parent.Evaluate(userRights);
                    }

                    state = UIElementState.Editable;
                }
            }

            return state;
        }

        /// <summary>
        /// Finds the property's node in this subtree and applies the same rules as
        /// Evaluate(userRights) to it. A property with no node is NotVisible.
        /// </summary>
        public UIElementState Evaluate(PropertyInfo propertyToEvaluate, List<string> userRights)
        {
            var state = UIElementState.NotVisible;

            var propDefintition = this.GetDefinition(propertyToEvaluate);

            if (propDefintition != null)
            {
                if (propDefintition.IsVisible)
                {
                    if (propDefintition.EditRights.CountMoreThenZero() || propDefintition.ReadonlyRights.CountMoreThenZero())
                    {
                        if (propDefintition.EditRights.Where(x => userRights.Contains(x)).Any())
                            state = UIElementState.Editable;
                        else if (propDefintition.ReadonlyRights.Where(x => userRights.Contains(x)).Any())
                            state = UIElementState.Visible;
                        else
                            state = UIElementState.NotVisible;
                    } else
                    {
                        if (propDefintition.Parent != null && propDefintition.Parent.IsGroup)
                        {
                            return propDefintition.Parent.Evaluate(userRights);
                        }

                        state = UIElementState.Editable;
                    }
                }
            }

            return state;
        }

        /// <summary>
        /// Yields only this node and none of its children, so walking the tree means following
        /// Children.
        /// </summary>
        public IEnumerable<UIDefinitionHolder> GetItems()
        {
            yield return this;
        }
    }
}
