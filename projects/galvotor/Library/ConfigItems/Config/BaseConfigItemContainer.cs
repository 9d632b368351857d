using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using galvotor.Library.ConfigItems.Config.ConfigItems.Attributes;
using galvotor.Library.ConfigItems.UIDefinition;
using galvotor.Library.Language;
using galvotor.Library.Language.Objects;

namespace galvotor.Library.ConfigItems.Config {
    /// <summary>
    /// Base container for nested settings: holds child containers and items, builds its id path
    /// from the root, and describes its UI layout by reflection.
    /// </summary>
    public class BaseConfigItemContainer : IConfigItemContainer {
        public BaseConfigItemContainer() {
        }

        private IConfigItemContainer _Parent;
        private ILocalizedString _DisplayName;
        /// <summary>
        /// Each instance starts with a fresh GUID so ids differ even if no id is ever assigned; set
        /// Id explicitly when it must stay stable across runs.
        /// </summary>
        private string _Id = Guid.NewGuid().ToString();
        private IList<IConfigItemContainer> _Children = new List<IConfigItemContainer>();
        private IList<IConfigItem> _List = new List<IConfigItem>();
        /// <summary>
        /// Subclasses override this to report a different container kind; the base always reports
        /// Container.
        /// </summary>
        public virtual ConfigItemContainerTypeEnum ConfigItemType {
            get {
                return ConfigItemContainerTypeEnum.Container;
            }
        }
        private static Type _ConfigItemType = typeof(IConfigItem);

       
        public string Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        /// <summary>
        /// Mit dieser Property kann der ConfigItemContainer überschrieben werden.
        /// Weicht der neue Wert vom alten ab, wird der zwischengespeicherte DisplayName zurückgesetzt.
        /// </summary>
        [SkipConfigSerialization]
        public IConfigItemContainer Parent {
            get { return _Parent; }
            set {
                // Only a change to a different parent object drops the cached name, because the
                // name is derived from the property on the parent that holds this instance.
                if (!ReferenceEquals(_Parent, value)) {
                    _DisplayName = null;
                }
                _Parent = value;
            }
        }

        /// <summary>
        /// Walks Parent links up to the topmost container; a cycle in Parent links would never end.
        /// </summary>
        public IConfigItemContainer GetRoot() {
            IConfigItemContainer item = this;
            while (item.Parent != null)
                item = item.Parent;

            return item;
        }

        [SkipConfigSerialization]
        public IList<IConfigItemContainer> Children {
            get {
                return _Children;
            }
            set {
                _Children = value;
            }
        }

        [SkipConfigSerialization]
        public IList<IConfigItem> ConfigItems {
            get {
                return _List;
            }
            set {
                _List = value;
            }
        }

        /// <summary>
        /// Im DisplayName sollte versucht werden, den DisplayName von der ConfigItem Property zu holen,
        /// welcher diese Instanz besitzt. Wenn das nicht möglich ist, kann der DisplayName vom Typ des aktuellen Objektes bestimmt werden.
        /// </summary>
        public virtual ILocalizedString DisplayName {
            get {
                // A name found via the parent's property is cached, but the type-based fallback is
                // not, so it is looked up again on each call until a parent property is found.
                if (this._DisplayName == null) {
                    var prop = GetParentObjectProperty();

                    if (prop != null) {
                        this._DisplayName = LanguageManager.GetDisplayName(prop);
                    } else {
                        return LanguageManager.GetDisplayName(GetType());
                    }
                }

                return this._DisplayName;
            }
        }

        /// <summary>
        /// Holt die Property des ContainerObjektes, welches zu diesem Objekt gehört.
        /// </summary>
        private PropertyInfo GetParentObjectProperty() {
            PropertyInfo prop = Parent?.GetType().GetProperties().Where(a => typeof(IConfigItem).IsAssignableFrom(a.PropertyType)).Where(p => p.GetValue(Parent, null) == (object)this).FirstOrDefault();

            if (prop == null) {
                // Only list properties whose element type can hold this instance are searched.
                var list = Parent?.GetType().GetProperties().Where(a => a.PropertyType.GetInterfaces().Concat(new[] { a.PropertyType }).Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>) && i.GenericTypeArguments[0].IsAssignableFrom(GetType()))).ToList();
                if (list != null) {
                    foreach (var listProp in list) {
                        var listObj = listProp.GetValue(Parent);
                        // Contains is found by name through reflection because the list element
                        // type is not known here.
                        var containsMethod = listObj?.GetType().GetMethod("Contains");
                        if (containsMethod != null && (bool)containsMethod.Invoke(listObj, new object[] { this })) {
                            prop = listProp;
                            break;
                        }
                    }
                }
            }
            return prop;
        }

        /// <summary>
        /// Builds the id path from the root down; for root "a", child "b" and this "c" the result
        /// is ["a", "b", "c"].
        /// </summary>
        public List<string> GetConfigIds() {
            List<string> res;
            if (Parent != null) {
                res = Parent.GetConfigIds();
            } else {
                res = new List<string>();
            }

            // The own id is appended after the parent ids so the list stays ordered root first.
            res.Add(Id);

            return res;
        }

        protected UIDefinitionHolder _UIDefinition;
        /// <summary>
        /// Generiert eine UI Konfiguration mit Hilfe von Reflection und liefert das Ergebnis zurück.
        /// </summary>
        /// <returns>Ein UIDefinitionHolder. Eine rekursive Datenstruktur mit allen Informationen wie die UI aufgebaut werden soll.</returns>
        public virtual UIDefinitionHolder GetUIDefinition() {
            return GetUIDefinition(null);
        }
        /// <summary>
        /// Generiert ein UI Gerüst rekursiv. Das System durchsucht hierbei alle Properties eines Objektes und fügt nur die hinzu,
        /// welche \IConfigItemContainer\s oder \IConfigItem\s sind.
        /// Die Attribute geben hierbei weiteren Aufschluss über die Stellung im UI an.
        /// </summary>
        public UIDefinitionHolder GetUIDefinition(UIDefinitionHolder current = null) {
            if (current == null) {
                if (_UIDefinition == null) {
                    _UIDefinition = new UIDefinitionHolder();
                }
                _UIDefinition.ObjectType = GetType().FullName;


                // Picks properties whose type, or whose first generic argument (for lists), is a
                // container or an item.
                foreach (PropertyInfo prop in this.GetType().GetProperties().Where(a =>
                    typeof(IConfigItemContainer).IsAssignableFrom(a.PropertyType.GenericTypeArguments.FirstOrDefault()) ||
                    typeof(IConfigItem).IsAssignableFrom(a.PropertyType.GenericTypeArguments.FirstOrDefault()) ||
                    typeof(IConfigItemContainer).IsAssignableFrom(a.PropertyType) ||
                    typeof(IConfigItem).IsAssignableFrom(a.PropertyType))
                ) {
                    // Matching by property name keeps repeated calls from adding the same element
                    // twice to the cached holder.
                    if (!_UIDefinition.GetItems().Any(a => a.PropertyName == prop.Name)) {
                        _UIDefinition.AddElement(prop);
                    }
                }

                return _UIDefinition;
            } else {
                _UIDefinition = current;

                return _UIDefinition;
            }
        }
    }
}
