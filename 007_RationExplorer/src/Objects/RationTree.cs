/*
 * Shows rows from a TreeTable as a tree of TreeNodeEx nodes and turns the tree back into the same
 * row shape. Load takes the rows whose ParentID is "-1" as roots. AddChildNodes then recurses by
 * matching each row's ParentID to a node's ID, ordering siblings by Index. ToTreeTable walks the
 * nodes depth-first through GetNodesInfo, writing each node's sibling position as Index and "-1"
 * as the root ParentID, so its output has the layout Load reads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using CyvaNo.RoadBudgetApp.Controls;
using CyvaNo.RoadBudgetApp.Data.Ration;

namespace RationExplorer.Objects
{
    public class RationTree : TreeView
    {
        private System.ComponentModel.Container       components = null;

        public RationTree()
        {
            InitializeComponent();
            // Keeps the selected node highlighted when the tree loses focus.
            this.HideSelection = false;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }	

        private void InitializeComponent()
        {
        }
        #region 加载
        public void Load(TreeTable data)
        {
            // Clearing first means a repeated Load replaces the tree instead of appending to it.
            Nodes.Clear();
            string expression = "ParentID = '-1'";
            DataRow[] rows = data.Select(expression, "Index");
            if (rows == null || rows.GetLength(0) == 0)
                return;
            foreach (DataRow row in rows)
            {
                string GUID = row["ID"].ToString();
                TreeNodeEx node = new TreeNodeEx(GUID);
                node.Text = row["Text"].ToString();
                node.Tag = row["Tag"].ToString();
                node.Type = Convert.ToInt32(row["Type"].ToString());
                // Type picks the icons. Type 0 uses 8 in both states, 1 uses 4 and 9 when
                // selected, and 2 uses 10 and 6 when selected; any other Type keeps the default
                // image indexes.
                if (node.Type == 0)
                {
                    node.ImageIndex = 8;
                    node.SelectedImageIndex = 8;
                }
                else if (node.Type == 1)
                {
                    node.ImageIndex = 4;
                    node.SelectedImageIndex = 9;
                }
                else if (node.Type == 2)
                {
                    node.ImageIndex = 10;
                    node.SelectedImageIndex = 6;
                }
                AddChildNodes(node, data);
                Nodes.Add(node);
            }
        }

        public void AddChildNodes(TreeNodeEx parent, TreeTable data)
        {
            // Children are the rows whose ParentID equals this node's ID, sorted by Index, and
            // each one recurses in turn, so the tree's depth follows the data.
            string expression = "ParentID = '" + parent.ID + "'";
            DataRow[] rows = data.Select(expression, "Index");
            if (rows == null || rows.GetLength(0) == 0)
                return;
            foreach (DataRow row in rows)
            {
                string GUID = row["ID"].ToString();
                TreeNodeEx node = new TreeNodeEx(GUID);
                node.Text = row["Text"].ToString();
                node.Tag = row["Tag"].ToString();
                node.Type = Convert.ToInt32(row["Type"].ToString());
                if (node.Type == 0)
                {
                    node.ImageIndex = 8;
                    node.SelectedImageIndex = 8;
                }
                else if (node.Type == 1)
                {
                    node.ImageIndex = 4;
                    node.SelectedImageIndex = 9;
                }
                else if (node.Type == 2)
                {
                    node.ImageIndex = 10;
                    node.SelectedImageIndex = 6;
                }
                AddChildNodes(node, data);
                parent.Nodes.Add(node);
            }
        }
        #endregion

        #region 转换
        public TreeTable ToTreeTable()
        {
            TreeTable result = new TreeTable();
            GetNodesInfo(result, Nodes);
            return result;
        }

        public void GetNodesInfo(TreeTable data, TreeNodeCollection nodes)
        {
            // Every node in the collection must be a TreeNodeEx, because the foreach cast throws
            // InvalidCastException otherwise.
            foreach (TreeNodeEx node in nodes)
            {
                DataRow row = data.NewRow();
                row["ID"] = node.ID;
                if (node.Parent != null)
                    row["ParentID"] = (node.Parent as TreeNodeEx).ID;
                else
                    row["ParentID"] = "-1";
                // Index is the node's position among its siblings. For example, a root "A" with
                // one child "B" yields rows (A, -1, 0) and (B, A, 0), which Load sorts back into
                // the same order.
                row["Index"] = node.Index;
                row["Text"] = node.Text;
                row["Tag"] = node.Tag;
                row["Type"] = node.Type;
                data.Rows.Add(row);
                if (node.Nodes.Count > 0)
                {
                    GetNodesInfo(data, node.Nodes);
                }
            }
        }
        #endregion
    }
}
