/*
 * Shows the rows of a TableYLF whose Flat flag is 1 in an editable grid, and runs four toolbar
 * commands against that same table. Initialize must run after construction. It binds a filtered
 * DataView, sets the caption and stores a command object in each button's Tag, which the toolbar
 * click handler later runs. Import and export turn rows into comma-separated text lines laid out
 * by YLF_VALUE, and back. Delete and the add dialog never remove or create rows; they flip Flat
 * between 1 and 0, so rows move between this grid and the add dialog's list, and each of them
 * commits with AcceptChanges.
 */
namespace CyvaNo.RoadBudgetApp.Controls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.IO;

	using CyvaNo.RoadBudgetApp.Data.Project;
	using CyvaNo.ApplicationFramework.Common;

	/// <summary>
	/// 养路费、使用税 编辑控件
	/// </summary>
	public class YLFControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// 导入导出文本行中各字段的顺序
		/// </summary>
		private struct YLF_VALUE
		{
			/// <summary>
			/// Zero-based field positions within one comma-separated line. Export writes fields in
			/// this same order, so import can read a file that export wrote. Position 7, the sum,
			/// is written by export but never read by import, because the table computes that
			/// column itself.
			/// </summary>
			public const int Symbol = 0;	// 代号
			public const int YLF = 1;		// 养路费
			public const int SYS = 2;		// 使用税
			public const int YLFJL = 3;		// 养路费计量
			public const int SYSJL = 4;		// 使用税计量
			public const int MONTH = 5;		// 年工作月
			public const int TB = 6;		// 年工作台班
			public const int SUM = 7;		// 合计
		}

		private System.Windows.Forms.ToolBar _tool;
		private System.Windows.Forms.DataGrid _data;
		private System.Windows.Forms.ImageList _images;
		private System.Windows.Forms.ToolBarButton _import;
		private System.Windows.Forms.ToolBarButton _export;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton _addNew;
		private System.Windows.Forms.ToolBarButton _delete;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The table shared by the grid and by every command; it stays null until Initialize runs.
		/// </summary>
		private TableYLF _table = null;

		/// <summary>
		///		构造函数
		/// </summary>
		public YLFControl()
		{
			InitializeComponent();
		}

		/// <summary>
		///		Initialize
		/// </summary>
		/// <param name="table">养路费、使用税缺省数据表</param>
		/// <param name="name">名称</param>
		public void Initialize(TableYLF table, string name)
		{
			// This must be stored before LoadCommands runs, because LoadCommands hands this table
			// to the import, export and add commands.
			_table = table;

			// Initialize Grid
			_data.TableStyles.Add(BuildYLFTableStyle());

			// Only rows with Flat=1 are shown. Rows with Flat=0 stay in the table and are listed
			// in the add dialog instead.
			DataView dv = new DataView(_table, "Flat=1", string.Empty, DataViewRowState.CurrentRows);
			// Deleting and adding through the grid itself are turned off. The toolbar commands do
			// both by changing Flat, never by removing or inserting rows.
			dv.AllowDelete = false;
			dv.AllowNew = false;
			
			_data.DataSource = dv;

			// 名称
			this.YLFName = name;

			// 为每一个按钮绑定数据和业务逻辑
			LoadCommands();
		}

		/// <summary>
		/// 养路费、使用税 的名称
		/// </summary>
		public string YLFName
		{
			get
			{
				// The name is kept only as the grid caption, so reading it returns whatever text
				// was last shown there.
				return _data.CaptionText;
			}
			set
			{
				_data.CaptionText = value;
			}
		}

		#region	 基础方法

		/// <summary>
		///		绑定工具条的业务逻辑
		/// </summary>
		private void LoadCommands()
		{
			// Import
			_import.Tag = new CommandImportFile(_table, this);

			// Export
			_export.Tag = new CommandExportFile(_table);

			// AddNew
			_addNew.Tag = new CommandAddItems(_table);

			// Delete
			_delete.Tag = new CommandDeleteItems(_data);
		}

		/// <summary>
		/// 构造用于显示养路费使用税的表格
		/// </summary>
		/// <returns></returns>
		public DataGridTableStyle BuildYLFTableStyle()
		{
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			// The style takes effect only when this equals the name of the table behind the bound
			// view, which TableYLF sets in its constructor.
			tableStyle.MappingName = TableYLF.TABLE_NAME;
			tableStyle.AllowSorting = true;

			// 代码
			DataGridTextBoxColumn sectorStyle = new DataGridTextBoxColumn();
			sectorStyle.Alignment		= HorizontalAlignment.Left;
			sectorStyle.HeaderText		= "代号";
			sectorStyle.NullText		= String.Empty;
			sectorStyle.MappingName		= TableYLF.FIELD_SYMBOL;
			sectorStyle.Width			= 60;
			// Symbol and name identify the row, so they cannot be edited in this grid.
			sectorStyle.ReadOnly		= true;

			tableStyle.GridColumnStyles.Add(sectorStyle);

			// 名称
			DataGridTextBoxColumn fmStyle = new DataGridTextBoxColumn();
			fmStyle.Alignment		= HorizontalAlignment.Left;
			fmStyle.HeaderText		= "名称";
			fmStyle.NullText		= String.Empty;
			fmStyle.MappingName		= TableYLF.FIELD_NAME;
			fmStyle.Width			= 200;
			fmStyle.ReadOnly		= true;

			tableStyle.GridColumnStyles.Add(fmStyle);

			// 合计=(养路费*养路费计量*年工作月+使用税*使用税计量)/年工作台班
			DataGridTextBoxColumn sumStyle = new DataGridTextBoxColumn();
			sumStyle.Alignment		= HorizontalAlignment.Right;
			sumStyle.HeaderText		= "合计";
			sumStyle.NullText		= String.Empty;
			// The sum is a computed column in TableYLF, so it is read-only here. For example, fee
			// 100, fee measure 2, months 10, tax 50, tax measure 4 and machine shifts 200 give
			// (100*2*10+50*4)/200 = 11, which F2 shows as 11.00.
			sumStyle.MappingName	= TableYLF.FIELD_SUM;
			sumStyle.Width			= 50;
			sumStyle.ReadOnly		= true;
			sumStyle.Format			= "F2";

			tableStyle.GridColumnStyles.Add(sumStyle);

			// 养路费
			DataGridTextBoxColumn ylfStyle = new DataGridTextBoxColumn();
			ylfStyle.Alignment		= HorizontalAlignment.Right;
			ylfStyle.HeaderText		= "养路费";
			ylfStyle.NullText		= String.Empty;
			ylfStyle.MappingName	= TableYLF.FIELD_YLF;
			ylfStyle.Width			= 50;
			// This column and the five after it are editable. An edit changes the bound row
			// directly, and the table then recomputes its sum.
			ylfStyle.ReadOnly		= false;

			tableStyle.GridColumnStyles.Add(ylfStyle);

			// 使用税
			DataGridTextBoxColumn sysStyle = new DataGridTextBoxColumn();
			sysStyle.Alignment		= HorizontalAlignment.Right;
			sysStyle.HeaderText		= "使用税";
			sysStyle.NullText		= String.Empty;
			sysStyle.MappingName	= TableYLF.FIELD_SYS;
			sysStyle.Width			= 50;
			sysStyle.ReadOnly		= false;

			tableStyle.GridColumnStyles.Add(sysStyle);

			// 养路费计量
			DataGridTextBoxColumn ylfjlStyle = new DataGridTextBoxColumn();
			ylfjlStyle.Alignment		= HorizontalAlignment.Right;
			ylfjlStyle.HeaderText		= "养路费计量";
			ylfjlStyle.NullText			= String.Empty;
			ylfjlStyle.MappingName		= TableYLF.FIELD_YLFJL;
			ylfjlStyle.Width			= 80;
			ylfjlStyle.ReadOnly			= false;

			tableStyle.GridColumnStyles.Add(ylfjlStyle);

			// 使用税计量
			DataGridTextBoxColumn sysjlStyle = new DataGridTextBoxColumn();
			sysjlStyle.Alignment		= HorizontalAlignment.Right;
			sysjlStyle.HeaderText		= "使用税计量";
			sysjlStyle.NullText			= String.Empty;
			sysjlStyle.MappingName		= TableYLF.FIELD_SYSJL;
			sysjlStyle.Width			= 80;
			sysjlStyle.ReadOnly			= false;

			tableStyle.GridColumnStyles.Add(sysjlStyle);

			// 年工作月
			DataGridTextBoxColumn monthStyle = new DataGridTextBoxColumn();
			monthStyle.Alignment		= HorizontalAlignment.Right;
			monthStyle.HeaderText		= "年工作月";
			monthStyle.NullText			= String.Empty;
			monthStyle.MappingName		= TableYLF.FIELD_MONTH;
			monthStyle.Width			= 80;
			monthStyle.ReadOnly			= false;

			tableStyle.GridColumnStyles.Add(monthStyle);

			// 年工作台班
			DataGridTextBoxColumn tbStyle = new DataGridTextBoxColumn();
			tbStyle.Alignment			= HorizontalAlignment.Right;
			tbStyle.HeaderText			= "年工作台班";
			tbStyle.NullText			= String.Empty;
			tbStyle.MappingName			= TableYLF.FIELD_TB;
			tbStyle.Width				= 80;
			tbStyle.ReadOnly			= false;

			tableStyle.GridColumnStyles.Add(tbStyle);


			return tableStyle;
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(YLFControl));
			this._tool = new System.Windows.Forms.ToolBar();
			this._import = new System.Windows.Forms.ToolBarButton();
			this._export = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this._addNew = new System.Windows.Forms.ToolBarButton();
			this._delete = new System.Windows.Forms.ToolBarButton();
			this._images = new System.Windows.Forms.ImageList(this.components);
			this._data = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this._data)).BeginInit();
			this.SuspendLayout();
			// 
			// _tool
			// 
			this._tool.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					 this._import,
																					 this._export,
																					 this.toolBarButton1,
																					 this._addNew,
																					 this._delete});
			this._tool.DropDownArrows = true;
			this._tool.ImageList = this._images;
			this._tool.Location = new System.Drawing.Point(0, 0);
			this._tool.Name = "_tool";
			this._tool.ShowToolTips = true;
			this._tool.Size = new System.Drawing.Size(576, 28);
			this._tool.TabIndex = 1;
			this._tool.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			this._tool.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._tool_ButtonClick);
			// 
			// _import
			// 
			this._import.ImageIndex = 3;
			this._import.Text = "导入文件";
			// 
			// _export
			// 
			this._export.ImageIndex = 2;
			this._export.Text = "导出文件";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// _addNew
			// 
			this._addNew.ImageIndex = 0;
			this._addNew.Text = "添加机械";
			// 
			// _delete
			// 
			this._delete.ImageIndex = 1;
			this._delete.Text = "删除机械";
			// 
			// _images
			// 
			this._images.ImageSize = new System.Drawing.Size(16, 16);
			this._images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_images.ImageStream")));
			this._images.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _data
			// 
			this._data.DataMember = "";
			this._data.Dock = System.Windows.Forms.DockStyle.Fill;
			this._data.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this._data.Location = new System.Drawing.Point(0, 28);
			this._data.Name = "_data";
			this._data.Size = new System.Drawing.Size(576, 444);
			this._data.TabIndex = 2;
			// 
			// YLFControl
			// 
			this.Controls.Add(this._data);
			this.Controls.Add(this._tool);
			this.Name = "YLFControl";
			this.Size = new System.Drawing.Size(576, 472);
			((System.ComponentModel.ISupportInitialize)(this._data)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		///		执行按钮绑定的命令
		/// </summary>
		private void _tool_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// A button with no command in its Tag does nothing when clicked. This covers the
			// separator, and every button before Initialize has run.
			ICommandExecutor cmd = e.Button.Tag as ICommandExecutor;
			if( cmd != null )
			{
				cmd.Execute();
			}
		}

		#region	 命令实现

		/// <summary>
		///		导入文件
		/// </summary>
		public class CommandImportFile : ICommandExecutor
		{
			private TableYLF _des;
			/// <summary>
			/// Used only to write the new caption after an import.
			/// </summary>
			private YLFControl _parent;

			/// <summary>
			///		构造函数
			/// </summary>
			/// <param name="des">目标表</param>
			public CommandImportFile( TableYLF des, YLFControl parent)
			{
				_des = des;
				_parent = parent;
			}
			#region ICommandExecutor 成员

			public void Execute()
			{
				// Cancelling the dialog leaves the table untouched, because ResetData runs only
				// after OK.
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.Filter = "文本文件 (*.txt)|*.txt|CSV 文件 (*.csv)|*.csv|All files (*.*)|*.*";
				dlg.FilterIndex = 0;
				if( DialogResult.OK == dlg.ShowDialog() )
				{
					// 开始具体的数据导入过程
					_des.ResetData();

					// 读取源文件
					string inputFile = dlg.FileName;
					// ResetData has already set every row to Flat 0 with default values. After
					// reading, only rows named in the file take part, and any row missing from the
					// file drops out of the grid.
					using( StreamReader sr = new StreamReader(inputFile) )
					{
						string line;
						while( (line = sr.ReadLine()) != null )
						{
							// Lines that are too short, or whose symbol matches no row, are
							// skipped. If two lines share a symbol, the later line overwrites the
							// earlier one.
							SetStringLineToTable( line, _des );
						}

						// 变更接受修改
						_des.AcceptChanges();
					}

					// 从文件名中截取大类名称
					this._parent.YLFName = GetYLFName(inputFile);

				}
			}

			// 从文件名中截取大类名称
			private string GetYLFName(string fileName)
			{
				string result;
				// If there is no path separator, LastIndexOfAny returns -1, so the whole string is
				// kept. For example, "C:\d\卡车.csv" or "/d/卡车.csv" gives "卡车".
				int startPos = fileName.LastIndexOfAny(new char[]{'\\', '/'})+1;
				result = fileName.Substring(startPos);

				int endPos = result.LastIndexOf(".");
				// Requiring endPos > 0 keeps a name whose only dot comes first, such as ".csv",
				// whole instead of cutting it to an empty string.
				if( endPos > 0 )
				{
					result = result.Substring(0, endPos);
				}
				return result;

			}
			
			/// <summary>
			///		将文本行中的数据转换后加入表格
			/// </summary>
			/// <param name="line">文本行</param>
			/// <param name="table">缺省数据表</param>
			private void SetStringLineToTable( string line, TableYLF table )
			{
				// 分割文本行
				// 代号,养路费,使用税,养路费计量,使用税计量,年工作月,年工作台班 (合计)
				string[] values = line.Split(new char[]{','});
				// A line needs all eight fields, sum included, even though the sum is not read.
				// For example, "A1,100,50,2,4,10,200" has only seven fields and is ignored.
				if( values.Length<8 ) return;
				
				// Import only updates rows that already exist; it never adds a row for an unknown
				// symbol.
				DataRow row = table.GetRowBySymbol(values[YLF_VALUE.Symbol]);
				if( row!=null )
				{
					// Setting Flat to 1 moves the row into the control's grid view.
					row[TableYLF.FIELD_FLAT] = 1;
					row[TableYLF.FIELD_MONTH]	= AppHelper.ConvertToDouble(values[YLF_VALUE.MONTH]);
					row[TableYLF.FIELD_YLF]		= AppHelper.ConvertToDouble(values[YLF_VALUE.YLF]);
					row[TableYLF.FIELD_YLFJL]	= AppHelper.ConvertToDouble(values[YLF_VALUE.YLFJL]);
					row[TableYLF.FIELD_SYS]		= AppHelper.ConvertToDouble(values[YLF_VALUE.SYS]);
					row[TableYLF.FIELD_SYSJL]	= AppHelper.ConvertToDouble(values[YLF_VALUE.SYSJL]);
					row[TableYLF.FIELD_TB]		= AppHelper.ConvertToDouble(values[YLF_VALUE.TB]);
				}
			}

			#endregion
		}


		/// <summary>
		///		 导出数据到CSV文件
		/// </summary>
		public class CommandExportFile : ICommandExecutor
		{
			private TableYLF _des;

			public CommandExportFile( TableYLF des)
			{
				_des = des;
			}

			#region ICommandExecutor 成员

			public void Execute()
			{
				// Cancelling the dialog writes nothing.
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.Filter = "文本文件 (*.txt)|*.txt|CSV 文件 (*.csv)|*.csv";
				dlg.FilterIndex = 0;
				if( DialogResult.OK == dlg.ShowDialog() )
				{
					string outFile = dlg.FileName;
					// FileMode.Create replaces any existing file of that name.
					using( FileStream fs = new FileStream(outFile, FileMode.Create, FileAccess.Write) )
					{
						StreamWriter sw = new StreamWriter(fs);
						// Only rows with Flat 1, the same rows shown in the grid, are written, one
						// line per row.
						DataRow[] rows = this._des.GetRowsByFlat(1);
						foreach( DataRow row in rows )
						{
							string line = GetStringLineFromRow(row);
							sw.WriteLine(line);
						}
						sw.Close();
					}
				}
			}

			/// <summary>
			///		从记录中得到格式化后的文本行
			/// </summary>
			/// <param name="row"></param>
			/// <returns></returns>
			private string GetStringLineFromRow(DataRow row)
			{
				// Fields follow the YLF_VALUE order. Each value uses its own ToString, so numbers
				// take the current culture's format and a DBNull value gives an empty field.
				return row[TableYLF.FIELD_SYMBOL].ToString() + "," 
							  + row[TableYLF.FIELD_YLF].ToString() + ","
							  + row[TableYLF.FIELD_SYS].ToString() + "," 
							  + row[TableYLF.FIELD_YLFJL].ToString() + ","
							  + row[TableYLF.FIELD_SYSJL].ToString() + ","			
							  + row[TableYLF.FIELD_MONTH].ToString() + ","
							  + row[TableYLF.FIELD_TB].ToString() + ","
							  + row[TableYLF.FIELD_SUM].ToString() ;
			}

			#endregion
		}

		/// <summary>
		///		删除表格中已选定的行,更新数据表
		/// </summary>
		public class CommandDeleteItems : ICommandExecutor
		{
			/// <summary>
			/// The grid whose bound DataView supplies both the selected indexes and the rows.
			/// </summary>
			public DataGrid _grid = null;

			/// <summary>
			///		构造函数
			/// </summary>
			/// <param name="grid"></param>
			public CommandDeleteItems( DataGrid grid)
			{
				_grid = grid;
			}

			#region ICommandExecutor 成员

			public void Execute()
			{
				// 获取已选定的行
				ArrayList al = new ArrayList();
				// This expects the grid to be bound to a DataView, as Initialize does.
				DataView dv = _grid.DataSource as DataView;
				// Rows are collected first and changed afterwards. Setting Flat to 0 drops a row
				// out of the Flat=1 view, which would shift the indexes and the count that this
				// loop walks.
				for( int i=0; i<dv.Count; i++ )
				{
					if( _grid.IsSelected(i) )
					{
						al.Add(dv[i].Row);
					}
				}

				// 执行删除
				foreach( DataRow row in al )
				{
					// The row is not removed from the table. It gets the same values ResetData
					// gives, with machine shifts set to 1 so the sum's divisor is nonzero, and it
					// reappears in the add dialog's list.
					row[TableYLF.FIELD_FLAT] = 0;
					row[TableYLF.FIELD_MONTH] = 0;
					row[TableYLF.FIELD_SYS] = 0;
					row[TableYLF.FIELD_YLF] = 0;
					row[TableYLF.FIELD_YLFJL] = 0;
					row[TableYLF.FIELD_SYSJL] = 0;
					row[TableYLF.FIELD_TB] = 1;
				}

				// 接受修改
				dv.Table.AcceptChanges();
			}

			#endregion
		}

		/// <summary>
		///		添加一些行到表格
		/// </summary>
		public class CommandAddItems : ICommandExecutor
		{
			private TableYLF _des;

			public CommandAddItems( TableYLF des)
			{
				_des = des;
			}

			#region ICommandExecutor 成员

			public void Execute()
			{
				// The dialog lists the Flat 0 rows of the same table. Submit runs only when the
				// user confirms with OK.
				AddMachineForm dlg = new AddMachineForm(_des);
				if( DialogResult.OK == dlg.ShowDialog() )
				{
					dlg.Submit();
				}
			}

			#endregion
		}
		#endregion
		
		#region 添加机械的窗口
		/// <summary>
		///		添加机械的窗口
		/// </summary>
		protected class AddMachineForm : Form
		{
			/// <summary>
			/// The table whose Flat 0 rows are offered; Submit changes these rows in place.
			/// </summary>
			private TableYLF _table = null;
			private System.Windows.Forms.Button _btnOK;
			private System.Windows.Forms.Button _btnCancel;
			private System.Windows.Forms.GroupBox groupBox1;
			private System.Windows.Forms.DataGrid _grid;

			private System.ComponentModel.Container components = null;

			/// <summary>
			///		构造函数
			/// </summary>
			/// <param name="data">数据表</param>
			public AddMachineForm( TableYLF data )
			{
				// InitializeComponent creates _grid, so it must run before Initialize binds that
				// grid.
				InitializeComponent();

				// Store reference
				_table = data;

				// init
				this.Initialize();
			}

			/// <summary>
			///	 初始状态过滤出所有条目
			/// </summary>
			private void Initialize()
			{
				// Filter flag
				DataView dv = new DataView(_table, "Flat=0", TableYLF.FIELD_SYMBOL, DataViewRowState.CurrentRows);
				// The list is sorted by symbol and fully read-only, so rows can only be picked by
				// selecting them.
				dv.AllowDelete = false;
				dv.AllowEdit = false;
				dv.AllowNew = false;

				// Initialize Grid
				_grid.TableStyles.Add(BuildYLFTableStyle());
				_grid.DataSource = dv;
			}

			/// <summary>
			/// 构造用于显示养路费使用税的表格
			/// </summary>
			/// <returns></returns>
			public DataGridTableStyle BuildYLFTableStyle()
			{
				// Only the symbol and name columns are shown in this dialog.
				DataGridTableStyle tableStyle = new DataGridTableStyle();
				tableStyle.MappingName = TableYLF.TABLE_NAME;
				tableStyle.AllowSorting = true;

				// 代码
				DataGridTextBoxColumn sectorStyle = new DataGridTextBoxColumn();
				sectorStyle.Alignment		= HorizontalAlignment.Left;
				sectorStyle.HeaderText		= "代号";
				sectorStyle.NullText		= String.Empty;
				sectorStyle.MappingName		= TableYLF.FIELD_SYMBOL;
				sectorStyle.Width			= 60;
				sectorStyle.ReadOnly		= true;

				tableStyle.GridColumnStyles.Add(sectorStyle);

				// 名称
				DataGridTextBoxColumn fmStyle = new DataGridTextBoxColumn();
				fmStyle.Alignment		= HorizontalAlignment.Left;
				fmStyle.HeaderText		= "名称";
				fmStyle.NullText		= String.Empty;
				fmStyle.MappingName		= TableYLF.FIELD_NAME;
				fmStyle.Width			= 200;
				fmStyle.ReadOnly		= true;

				tableStyle.GridColumnStyles.Add(fmStyle);

				return tableStyle;
			}

			/// <summary>
			///		Submit 提交
			/// </summary>
			public void Submit()
			{
				// 获取已选定的行
				ArrayList al = new ArrayList();
				// This uses the same collect-then-change steps as the delete command, because
				// setting Flat to 1 removes rows from this Flat=0 view.
				DataView dv = _grid.DataSource as DataView;
				for( int i=0; i<dv.Count; i++ )
				{
					if( _grid.IsSelected(i) )
					{
						al.Add(dv[i].Row);
					}
				}

				// 设值
				foreach( DataRow row in al )
				{
					// Fee and fee measure keep their current values, while months, tax and tax
					// measure become 0 and shifts become 1. A newly added row therefore sums to
					// (fee*measure*0+0*0)/1 = 0 until it is edited.
					row[TableYLF.FIELD_FLAT] = 1;
					row[TableYLF.FIELD_MONTH] = 0;
					row[TableYLF.FIELD_SYS] = 0;
					row[TableYLF.FIELD_SYSJL] = 0;
					row[TableYLF.FIELD_TB] = 1;
				}

				// 接受修改
				dv.Table.AcceptChanges();
			}

			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			#region Windows Form Designer generated code
			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this._grid = new System.Windows.Forms.DataGrid();
				this._btnOK = new System.Windows.Forms.Button();
				this._btnCancel = new System.Windows.Forms.Button();
				this.groupBox1 = new System.Windows.Forms.GroupBox();
				((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
				this.SuspendLayout();
				// 
				// _grid
				// 
				this._grid.DataMember = "";
				this._grid.Dock = System.Windows.Forms.DockStyle.Top;
				this._grid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
				this._grid.Location = new System.Drawing.Point(0, 0);
				this._grid.Name = "_grid";
				this._grid.Size = new System.Drawing.Size(368, 192);
				this._grid.TabIndex = 0;
				this._grid.MouseUp += new System.Windows.Forms.MouseEventHandler(this._grid_MouseUp);
				// 
				// _btnOK
				// 
				this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
				this._btnOK.Location = new System.Drawing.Point(192, 208);
				this._btnOK.Name = "_btnOK";
				this._btnOK.TabIndex = 1;
				this._btnOK.Text = "确定";
				// 
				// _btnCancel
				// 
				this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this._btnCancel.Location = new System.Drawing.Point(272, 208);
				this._btnCancel.Name = "_btnCancel";
				this._btnCancel.TabIndex = 2;
				this._btnCancel.Text = "取消";
				// 
				// groupBox1
				// 
				this.groupBox1.Location = new System.Drawing.Point(0, 192);
				this.groupBox1.Name = "groupBox1";
				this.groupBox1.Size = new System.Drawing.Size(368, 8);
				this.groupBox1.TabIndex = 3;
				this.groupBox1.TabStop = false;
				// 
				// AddMachineForm
				// 
				this.AcceptButton = this._btnOK;
				this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
				this.CancelButton = this._btnCancel;
				this.ClientSize = new System.Drawing.Size(368, 237);
				this.Controls.Add(this.groupBox1);
				this.Controls.Add(this._btnCancel);
				this.Controls.Add(this._btnOK);
				this.Controls.Add(this._grid);
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "AddMachineForm";
				this.ShowInTaskbar = false;
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				this.Text = "添加养路费条目";
				((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
				this.ResumeLayout(false);

			}
			#endregion
			private void _grid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				// Clicking any cell marks its whole row as selected, which is how rows are picked
				// for Submit. Clicks on headers or empty space leave the selection unchanged.
				Point pt = new Point(e.X, e.Y);
				DataGrid.HitTestInfo hti = _grid.HitTest(pt);
				if( DataGrid.HitTestType.Cell == hti.Type)
				{
					_grid.CurrentCell = new DataGridCell(hti.Row, hti.Column);
					_grid.Select(hti.Row);
				}
			}
		}
		#endregion
	}
}
