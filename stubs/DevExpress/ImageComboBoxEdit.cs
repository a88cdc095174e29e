// Stand-in for DevExpress.XtraEditors.ImageComboBoxEdit: a WinForms combo box whose items show their
// descriptions.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum FormBorderEffect
    {
        Shadow
    }

    /// <summary>
    /// This derives from the WinForms ComboBox and shows each item through ToString. DevExpress's
    /// own editor control draws each item's Description together with the image at ImageIndex, but
    /// no image is drawn here.
    /// </summary>
    public class ImageComboBoxEdit : ComboBox
    {
        private readonly RepositoryItemImageComboBox properties;

        public ImageComboBoxEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            properties = new RepositoryItemImageComboBox(this);
        }

        public RepositoryItemImageComboBox Properties
        {
            get { return properties; }
        }
    }

    public class RepositoryItemImageComboBox : ISupportInitialize
    {
        private readonly ImageComboBoxEdit owner;
        /// <summary>
        /// Buttons added here are kept but never shown, unlike DevExpress, which displays them on
        /// the editor.
        /// </summary>
        private readonly EditorButtonCollection buttons = new EditorButtonCollection();
        private readonly ImageComboBoxItemCollection items;

        internal RepositoryItemImageComboBox(ImageComboBoxEdit owner)
        {
            this.owner = owner;
            items = new ImageComboBoxItemCollection(owner);
        }

        public EditorButtonCollection Buttons
        {
            get { return buttons; }
        }

        public ImageComboBoxItemCollection Items
        {
            get { return items; }
        }

        public void BeginInit()
        {
            owner.BeginUpdate();
        }

        public void EndInit()
        {
            owner.EndUpdate();
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Combo
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; private set; }
    }

    public class EditorButtonCollection : System.Collections.Generic.List<EditorButton>
    {
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; private set; }

        public object Value { get; private set; }

        public int ImageIndex { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }

    public class ImageComboBoxItemCollection
    {
        private readonly ComboBox owner;

        internal ImageComboBoxItemCollection(ComboBox owner)
        {
            this.owner = owner;
        }

        public void AddRange(ImageComboBoxItem[] items)
        {
            owner.Items.AddRange(items);
        }
    }
}
