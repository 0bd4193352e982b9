using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace BelraRio
{
    /// <summary>
    /// A checked list with a search box that filters its items. Checked items stay checked while
    /// the filter hides them.
    /// </summary>
    public class SearchListView : UserControl
    {
        /// <summary>
        /// Where the search box sits: above the list or beside it
        /// </summary>
        public new enum Layout
        {
            Vertical,
            Horizontal
        }

        /// <summary>
        /// Raised when the user checks or unchecks an item, or when checked items go away
        /// </summary>
        public event EventHandler CheckedItemsChanged;

        /// <summary>
        /// Every item, filtered or not, in display order
        /// </summary>
        private List<ListViewItem> m_items = new List<ListViewItem>();
        private readonly HashSet<string> m_checkedIds = new HashSet<string>();
        private bool m_isFilling;
        private Layout m_layout;

        public SearchListView()
        {
            InitializeComponent();
            Sort = true;
        }

        #region Properties

        /// <summary>
        /// True to list the items by their text
        /// </summary>
        public bool Sort { get; set; }

        public Layout LayoutType
        {
            get { return m_layout; }
            set
            {
                m_layout = value;
                m_search.Dock = value == Layout.Vertical ? DockStyle.Top : DockStyle.Left;
            }
        }

        #endregion

        /// <summary>
        /// Replace the items; each row is {id, text[, description shown as tooltip]}
        /// </summary>
        public void SetItems(IEnumerable<string[]> i_rows)
        {
            // The details view shows nothing without a column; callers may add their own first.
            if (m_listView.Columns.Count == 0)
                m_listView.Columns.Add(new ColumnHeader { Width = Width - 25 });
            m_items = i_rows.Select(row => new ListViewItem(row[1])
            {
                Name = row[0],
                ToolTipText = row.Length > 2 ? row[2] : ""
            }).ToList();
            if (Sort)
                m_items = m_items.OrderBy(item => item.Text).ToList();
            keepCheckedIds();
        }

        public void Clear()
        {
            m_items.Clear();
            keepCheckedIds();
        }

        public void ClearFilter()
        {
            m_search.Text = "";
        }

        public IEnumerable<string> GetCheckedItemIds()
        {
            return m_items.Where(item => m_checkedIds.Contains(item.Name)).Select(item => item.Name);
        }

        public IEnumerable<string> GetCheckedItemNames()
        {
            return m_items.Where(item => m_checkedIds.Contains(item.Name)).Select(item => item.Text);
        }

        /// <summary>
        /// Drop the checks of items that are gone, then show the list again
        /// </summary>
        private void keepCheckedIds()
        {
            int count = m_checkedIds.Count;
            m_checkedIds.IntersectWith(m_items.Select(item => item.Name));
            applyFilter();
            if (count != m_checkedIds.Count)
                CheckedItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void applyFilter()
        {
            m_isFilling = true;
            m_listView.BeginUpdate();
            m_listView.Items.Clear();
            foreach (ListViewItem item in m_items.Where(item => item.Text.IndexOf(m_search.Text, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                item.Checked = m_checkedIds.Contains(item.Name);
                m_listView.Items.Add(item);
            }
            m_listView.EndUpdate();
            m_isFilling = false;
        }

        private void m_listView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (m_isFilling)
                return;
            if (e.Item.Checked)
                m_checkedIds.Add(e.Item.Name);
            else
                m_checkedIds.Remove(e.Item.Name);
            CheckedItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_search = new System.Windows.Forms.TextBox();
            this.m_listView = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // m_search
            // 
            this.m_search.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_search.Location = new System.Drawing.Point(0, 0);
            this.m_search.Name = "m_search";
            this.m_search.Size = new System.Drawing.Size(150, 20);
            this.m_search.TabIndex = 0;
            this.m_search.TextChanged += (s, e) => applyFilter();
            // 
            // m_listView
            // 
            this.m_listView.CheckBoxes = true;
            this.m_listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_listView.FullRowSelect = true;
            this.m_listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_listView.Location = new System.Drawing.Point(0, 20);
            this.m_listView.Name = "m_listView";
            this.m_listView.ShowItemToolTips = true;
            this.m_listView.Size = new System.Drawing.Size(150, 130);
            this.m_listView.TabIndex = 1;
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            this.m_listView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.m_listView_ItemChecked);
            // 
            // SearchListView
            // 
            this.Controls.Add(this.m_listView);
            this.Controls.Add(this.m_search);
            this.Name = "SearchListView";
            this.Size = new System.Drawing.Size(150, 150);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TextBox m_search;
        /// <summary>
        /// The list of items
        /// </summary>
        public ListView m_listView;
    }
}
