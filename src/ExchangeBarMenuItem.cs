/*
 * Describes one entry of a menu tree: caption, image URL, index, enabled, checked and separator
 * flags, a script string, and a SubMenu collection of child entries. When page markup is parsed,
 * each nested object is passed to AddParsedSubObject. It appends only ExchangeBarMenuItem
 * instances to SubMenu and ignores anything else, such as literal text, so nesting in markup
 * becomes nesting in the tree. The scalar properties persist as attributes, while SubMenu is the
 * inner default property.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraleTra 
{	
    [
	ToolboxItem(false), 
    ParseChildren(false),
    ControlBuilder(typeof(MenuItemControlBuilder))
    ]
    public class ExchangeBarMenuItem : IParserAccessor 
    {
        /// <summary>
        /// Children are appended in the order the parser supplies them, so markup order becomes
        /// SubMenu order; ItemIndex is not assigned here.
        /// </summary>
        void IParserAccessor.AddParsedSubObject(Object obj) 
        {
            if (obj is ExchangeBarMenuItem)
            {
				
                this.SubMenu.Add((ExchangeBarMenuItem)obj);
            }
        }    

		
        [PersistenceMode(PersistenceMode.Attribute), NotifyParentProperty(true)]
        public string Caption 
        {
            get 
            {
                return CaptionMember;
            }
            set 
            {
                CaptionMember = value;
            }
        }
        [PersistenceMode(PersistenceMode.Attribute), NotifyParentProperty(true)]
        public string ImageURL 
        {
            get 
            {
                return ImageMember;
            }
            set 
            {
                ImageMember = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute), NotifyParentProperty(true)]
        public int ItemIndex 
        {
            get 
            {
                return IndexMember;
            }
            set 
            {
                IndexMember = value;
            }
        }
        [PersistenceMode(PersistenceMode.Attribute), NotifyParentProperty(true)]
        public bool Enabled 
        {
            // Enabled reads and writes DisableMember; the field holds the inverse of Enabled,
            // so a new item defaults to enabled.
            get 
            {
                return !DisableMember;
            }
            set
            {
                DisableMember = !value;
            }
        }
        [PersistenceMode(PersistenceMode.Attribute), NotifyParentProperty(true)]
        public bool Checked 
        {
            get 
            {
                return IsCheckedMember;
            }
            set
            {
                IsCheckedMember = value;
            }
        }
        /// <summary>
        /// The script is stored and returned exactly as given; this class never runs or inspects
        /// it.
        /// </summary>
        [PersistenceMode(PersistenceMode.Attribute), NotifyParentProperty(true)]
        public string Script 
        {
            get 
            {
                return JScriptMember;
            }
            set
            {
                JScriptMember = value;
            }
        }
        [PersistenceMode(PersistenceMode.Attribute), NotifyParentProperty(true)]
        public bool Separator 
        {
            get 
            {
                return IsSeparatorMember;
            }
            set 
            {
                IsSeparatorMember = value;
            }
        }
        [
        PersistenceMode(PersistenceMode.InnerDefaultProperty), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content), 
        EditorAttribute(typeof(MenuItemCollectionEditor), typeof(UITypeEditor)),
        Description("Define menuitems"),
        NotifyParentProperty(true)
        ]
        public ExchangeBarMenuItems SubMenu 
        {
            get 
            {
                return SubMenuMember;
            }
            set 
            {
                SubMenuMember = value;
            }
        }

        /// <summary>
        /// No initializer, so Caption is null until set, whereas ImageURL and Script start as empty
        /// strings.
        /// </summary>
        string CaptionMember;
        string ImageMember = "";
        /// <summary>
        /// Starts at 0 for every item; nothing in this class assigns or checks distinct indexes.
        /// </summary>
        int IndexMember;
        bool DisableMember;
        bool IsCheckedMember;
        bool IsSeparatorMember;
        string JScriptMember = "";
        /// <summary>
        /// Each item creates its own empty collection, so two items share children only if the same
        /// collection is assigned through SubMenu.
        /// </summary>
        ExchangeBarMenuItems SubMenuMember = new ExchangeBarMenuItems();
    }

}
