/*
 * Copies appearance values between a form and a FormAppearanceParameters object by reflection,
 * matching public properties by name. ReadFormAppearance reads them into a new parameters object,
 * and ApplyAppearanceToForm writes a saved object back onto a form. A parameters property that has
 * no form property of the same name is skipped in both directions.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace galvotor.Library.UI.Style.FormAppearance
{
    public static class FormAppearance
    {
        public static FormAppearanceParameters ReadFormAppearance(Form form)
        {
            FormAppearanceParameters parameters = new FormAppearanceParameters();

            PropertyInfo[] FormPropertyInfos = form.GetType().GetProperties();
            PropertyInfo[] PropertyInfos = parameters.GetType().GetProperties();

            for (int i = 0; i < PropertyInfos.Length; i++)
            {
                PropertyInfo item = PropertyInfos[i];
                // A missing form property gives null through ?. and leaves that parameter at its
                // default value.
                var value = FormPropertyInfos.Where(c => c.Name == item.Name).FirstOrDefault()?.GetValue(form);
                if (value != null)
                    item.SetValue(parameters, value);
            }

            return parameters;
        }
        public static Form ApplyAppearanceToForm(Form form,FormAppearanceParameters parameters)
        {
            PropertyInfo[] FormPropertyInfos = form.GetType().GetProperties();

            // A null parameters object leaves the form untouched, and the same form instance is
            // returned either way, so the call can be chained.
            if (parameters !=null)
            {
                PropertyInfo[] PropertyInfos = parameters.GetType().GetProperties();

                for (int i = 0; i < PropertyInfos.Length; i++)
                {
                    PropertyInfo item = PropertyInfos[i];
                    var value = item.GetValue(parameters);
                    if (value != null)
                    {
                        FormPropertyInfos.Where(c => c.Name == item.Name).FirstOrDefault()?.SetValue(form, value);
                    }
                }
            }


            return form;
        }
    }
}
