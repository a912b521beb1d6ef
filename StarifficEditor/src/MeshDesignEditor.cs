/*
 * A UITypeEditor that edits a property's value through a MeshSelectForm shown as a modal dialog,
 * seeded with the current value when that is a string.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace StarifficEditor
{
    public class MeshDesignEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes a property grid show a button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// Opens the picker on the current mesh name. Cancelling keeps the old value.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            using (MeshSelectForm form = new MeshSelectForm(value as string))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return value;

                return form.Mesh;
            }
        }
    }
}
