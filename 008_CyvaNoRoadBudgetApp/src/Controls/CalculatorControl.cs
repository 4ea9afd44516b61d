/*
 * A WinForms user control that builds an arithmetic expression in a text box from digit, operator
 * and percent buttons, and from names picked out of a list. It evaluates the expression with
 * DataTable.Compute. Named values come from a ValueTable passed to InitializeValueTable, and
 * double-clicking a name appends it wrapped in braces. Before evaluation, FixExpression rewrites
 * the text into a form Compute accepts. The equals button reports failures through the
 * CalculateFailed event, while CheckExpression and the static Calculate report them through out or
 * ref parameters.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace CyvaNo.RoadBudgetApp.Controls
{
	/// <summary>
	/// CalculatorControl 的摘要描述。
	/// </summary>
	public class CalculatorControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox _expression;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button _btnEqual;
		private System.Windows.Forms.Button _clear;
		private System.Windows.Forms.Button _backSpace;
		private System.Windows.Forms.Button _add;
		private System.Windows.Forms.Button _subtract;
		private System.Windows.Forms.Button _multiply;
		private System.Windows.Forms.Button _div;
		private System.Windows.Forms.Button _nine;
		private System.Windows.Forms.Button _four;
		private System.Windows.Forms.Button _five;
		private System.Windows.Forms.Button _six;
		private System.Windows.Forms.Button _one;
		private System.Windows.Forms.Button _two;
		private System.Windows.Forms.Button _three;
		private System.Windows.Forms.Button _dot;
		private System.Windows.Forms.Button _zero;
		private System.Windows.Forms.Button _eight;
		private System.Windows.Forms.Button _seven;
		private System.Windows.Forms.ListBox _valueList;
		private System.Windows.Forms.Button _percent;
		public event CalculatorErrorHandler CalculateFailed;

		/// <summary> 
		/// 必需的設計器變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stays null until InitializeValueTable supplies a table; with null, FixExpression
		/// substitutes nothing and braced names stay in the text.
		/// </summary>
		private ValueTable _values=null;

		public CalculatorControl()
		{
			// 該調用是 Windows.Forms 窗體設計器所必需的。
			InitializeComponent();
		}
		public string Expression { get { return _expression.Text; } }

		/// <summary> 
		/// 清理所有正在使用的資源。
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

		#region 元件設計器生成的代碼
		/// <summary> 
		/// 設計器支援所需的方法 - 不要使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this._expression = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._btnEqual = new System.Windows.Forms.Button();
			this._clear = new System.Windows.Forms.Button();
			this._backSpace = new System.Windows.Forms.Button();
			this._add = new System.Windows.Forms.Button();
			this._subtract = new System.Windows.Forms.Button();
			this._multiply = new System.Windows.Forms.Button();
			this._div = new System.Windows.Forms.Button();
			this._nine = new System.Windows.Forms.Button();
			this._four = new System.Windows.Forms.Button();
			this._five = new System.Windows.Forms.Button();
			this._six = new System.Windows.Forms.Button();
			this._one = new System.Windows.Forms.Button();
			this._two = new System.Windows.Forms.Button();
			this._three = new System.Windows.Forms.Button();
			this._dot = new System.Windows.Forms.Button();
			this._zero = new System.Windows.Forms.Button();
			this._eight = new System.Windows.Forms.Button();
			this._seven = new System.Windows.Forms.Button();
			this._valueList = new System.Windows.Forms.ListBox();
			this._percent = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _expression
			// 
			this._expression.Location = new System.Drawing.Point(8, 8);
			this._expression.Name = "_expression";
			this._expression.Size = new System.Drawing.Size(368, 21);
			this._expression.TabIndex = 0;
			this._expression.Text = "";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._percent);
			this.groupBox1.Controls.Add(this._btnEqual);
			this.groupBox1.Controls.Add(this._clear);
			this.groupBox1.Controls.Add(this._backSpace);
			this.groupBox1.Controls.Add(this._add);
			this.groupBox1.Controls.Add(this._subtract);
			this.groupBox1.Controls.Add(this._multiply);
			this.groupBox1.Controls.Add(this._div);
			this.groupBox1.Controls.Add(this._nine);
			this.groupBox1.Controls.Add(this._four);
			this.groupBox1.Controls.Add(this._five);
			this.groupBox1.Controls.Add(this._six);
			this.groupBox1.Controls.Add(this._one);
			this.groupBox1.Controls.Add(this._two);
			this.groupBox1.Controls.Add(this._three);
			this.groupBox1.Controls.Add(this._dot);
			this.groupBox1.Controls.Add(this._zero);
			this.groupBox1.Controls.Add(this._eight);
			this.groupBox1.Controls.Add(this._seven);
			this.groupBox1.Controls.Add(this._valueList);
			this.groupBox1.Location = new System.Drawing.Point(8, 32);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 184);
			this.groupBox1.TabIndex = 25;
			this.groupBox1.TabStop = false;
			// 
			// _btnEqual
			// 
			this._btnEqual.ForeColor = System.Drawing.Color.Red;
			this._btnEqual.Location = new System.Drawing.Point(327, 16);
			this._btnEqual.Name = "_btnEqual";
			this._btnEqual.Size = new System.Drawing.Size(35, 26);
			this._btnEqual.TabIndex = 43;
			this._btnEqual.Tag = "OP";
			this._btnEqual.Text = "=";
			this._btnEqual.Click += new System.EventHandler(this._btnEqual_Click);
			// 
			// _clear
			// 
			this._clear.ForeColor = System.Drawing.Color.Red;
			this._clear.Location = new System.Drawing.Point(287, 16);
			this._clear.Name = "_clear";
			this._clear.Size = new System.Drawing.Size(35, 26);
			this._clear.TabIndex = 42;
			this._clear.Text = "CE";
			this._clear.Click += new System.EventHandler(this._clear_Click);
			// 
			// _backSpace
			// 
			this._backSpace.ForeColor = System.Drawing.Color.Red;
			this._backSpace.Location = new System.Drawing.Point(207, 16);
			this._backSpace.Name = "_backSpace";
			this._backSpace.Size = new System.Drawing.Size(75, 26);
			this._backSpace.TabIndex = 41;
			this._backSpace.Text = "Backspace";
			this._backSpace.Click += new System.EventHandler(this._backSpace_Click);
			// 
			// _add
			// 
			this._add.ForeColor = System.Drawing.Color.Red;
			this._add.Location = new System.Drawing.Point(327, 144);
			this._add.Name = "_add";
			this._add.Size = new System.Drawing.Size(35, 26);
			this._add.TabIndex = 40;
			this._add.Tag = "OP";
			this._add.Text = "+";
			this._add.Click += new System.EventHandler(this._OP_Click);
			// 
			// _subtract
			// 
			this._subtract.ForeColor = System.Drawing.Color.Red;
			this._subtract.Location = new System.Drawing.Point(327, 112);
			this._subtract.Name = "_subtract";
			this._subtract.Size = new System.Drawing.Size(35, 26);
			this._subtract.TabIndex = 39;
			this._subtract.Tag = "OP";
			this._subtract.Text = "-";
			this._subtract.Click += new System.EventHandler(this._OP_Click);
			// 
			// _multiply
			// 
			this._multiply.ForeColor = System.Drawing.Color.Red;
			this._multiply.Location = new System.Drawing.Point(327, 80);
			this._multiply.Name = "_multiply";
			this._multiply.Size = new System.Drawing.Size(35, 26);
			this._multiply.TabIndex = 38;
			this._multiply.Tag = "OP";
			this._multiply.Text = "*";
			this._multiply.Click += new System.EventHandler(this._OP_Click);
			// 
			// _div
			// 
			this._div.ForeColor = System.Drawing.Color.Red;
			this._div.Location = new System.Drawing.Point(327, 48);
			this._div.Name = "_div";
			this._div.Size = new System.Drawing.Size(35, 26);
			this._div.TabIndex = 37;
			this._div.Tag = "OP";
			this._div.Text = "/";
			this._div.Click += new System.EventHandler(this._OP_Click);
			// 
			// _nine
			// 
			this._nine.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._nine.Location = new System.Drawing.Point(287, 48);
			this._nine.Name = "_nine";
			this._nine.Size = new System.Drawing.Size(35, 26);
			this._nine.TabIndex = 36;
			this._nine.Tag = "NUM";
			this._nine.Text = "9";
			this._nine.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _four
			// 
			this._four.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._four.Location = new System.Drawing.Point(207, 80);
			this._four.Name = "_four";
			this._four.Size = new System.Drawing.Size(35, 26);
			this._four.TabIndex = 35;
			this._four.Tag = "NUM";
			this._four.Text = "4";
			this._four.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _five
			// 
			this._five.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._five.Location = new System.Drawing.Point(247, 80);
			this._five.Name = "_five";
			this._five.Size = new System.Drawing.Size(35, 26);
			this._five.TabIndex = 34;
			this._five.Tag = "NUM";
			this._five.Text = "5";
			this._five.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _six
			// 
			this._six.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._six.Location = new System.Drawing.Point(287, 80);
			this._six.Name = "_six";
			this._six.Size = new System.Drawing.Size(35, 26);
			this._six.TabIndex = 33;
			this._six.Tag = "NUM";
			this._six.Text = "6";
			this._six.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _one
			// 
			this._one.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._one.Location = new System.Drawing.Point(207, 112);
			this._one.Name = "_one";
			this._one.Size = new System.Drawing.Size(35, 26);
			this._one.TabIndex = 32;
			this._one.Tag = "NUM";
			this._one.Text = "1";
			this._one.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _two
			// 
			this._two.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._two.Location = new System.Drawing.Point(247, 112);
			this._two.Name = "_two";
			this._two.Size = new System.Drawing.Size(35, 26);
			this._two.TabIndex = 31;
			this._two.Tag = "NUM";
			this._two.Text = "2";
			this._two.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _three
			// 
			this._three.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._three.Location = new System.Drawing.Point(287, 112);
			this._three.Name = "_three";
			this._three.Size = new System.Drawing.Size(35, 26);
			this._three.TabIndex = 30;
			this._three.Tag = "NUM";
			this._three.Text = "3";
			this._three.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _dot
			// 
			this._dot.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._dot.Location = new System.Drawing.Point(247, 144);
			this._dot.Name = "_dot";
			this._dot.Size = new System.Drawing.Size(35, 26);
			this._dot.TabIndex = 29;
			this._dot.Tag = "DOT";
			this._dot.Text = ".";
			this._dot.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _zero
			// 
			this._zero.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._zero.Location = new System.Drawing.Point(207, 144);
			this._zero.Name = "_zero";
			this._zero.Size = new System.Drawing.Size(35, 26);
			this._zero.TabIndex = 28;
			this._zero.Tag = "ZERO";
			this._zero.Text = "0";
			this._zero.Click += new System.EventHandler(this._zero_Click);
			// 
			// _eight
			// 
			this._eight.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._eight.Location = new System.Drawing.Point(247, 48);
			this._eight.Name = "_eight";
			this._eight.Size = new System.Drawing.Size(35, 26);
			this._eight.TabIndex = 27;
			this._eight.Tag = "NUM";
			this._eight.Text = "8";
			this._eight.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _seven
			// 
			this._seven.ForeColor = System.Drawing.SystemColors.HotTrack;
			this._seven.Location = new System.Drawing.Point(207, 48);
			this._seven.Name = "_seven";
			this._seven.Size = new System.Drawing.Size(35, 26);
			this._seven.TabIndex = 26;
			this._seven.Tag = "NUM";
			this._seven.Text = "7";
			this._seven.Click += new System.EventHandler(this._NUM_Click);
			// 
			// _valueList
			// 
			this._valueList.ItemHeight = 12;
			this._valueList.Location = new System.Drawing.Point(8, 16);
			this._valueList.Name = "_valueList";
			this._valueList.ScrollAlwaysVisible = true;
			this._valueList.Size = new System.Drawing.Size(184, 160);
			this._valueList.TabIndex = 25;
			this._valueList.DoubleClick += new System.EventHandler(this._valueList_DoubleClick);
			// 
			// _percent
			// 
			this._percent.ForeColor = System.Drawing.Color.Red;
			this._percent.Location = new System.Drawing.Point(287, 144);
			this._percent.Name = "_percent";
			this._percent.Size = new System.Drawing.Size(35, 26);
			this._percent.TabIndex = 44;
			this._percent.Tag = "OP";
			this._percent.Text = "%";
			this._percent.Click += new System.EventHandler(this._PERCENT_Click);
			// 
			// CalculatorControl
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this._expression);
			this.Name = "CalculatorControl";
			this.Size = new System.Drawing.Size(384, 224);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Raises CalculateFailed only when a handler is attached; otherwise the message is
		/// dropped.
		/// </summary>
		protected void OnCalculateFailed(string s)
		{
			if(CalculateFailed!=null)
				CalculateFailed(s);
		}

		public delegate void CalculatorErrorHandler(string s);

		#region TableValue定義
		/// <summary>
		/// Name is the primary key, so each name appears at most once and Rows.Find can look it up;
		/// values are stored as text so FixExpression can paste them straight into an expression.
		/// </summary>
		public class ValueTable : DataTable
		{
			public const string TABLE_NAME="ValueTable";
			public const string FIELD_NAME="Name";
			public const string FIELD_VALUE="Value";

			public ValueTable()
			{
				Create();
			}

			protected void Create()
			{
				this.TableName = TABLE_NAME;
				this.Columns.Add(FIELD_NAME, typeof(string)).AllowDBNull = false;
				this.Columns.Add(FIELD_VALUE, typeof(string)).DefaultValue = 0.0;
				this.PrimaryKey = new DataColumn[]{this.Columns[FIELD_NAME]};
			}

			/// <summary>
			/// Returns 0.0 both when the name is absent and when its text cannot be converted, so a
			/// value of "abc" and a missing row look the same to callers.
			/// </summary>
			public double GetValue(string name)
			{
				double v=0.0;
				DataRow row = this.Rows.Find(name);
				if(row!=null)
				{
					try
					{
						v = Convert.ToDouble(row[FIELD_VALUE].ToString());
					}
					catch
					{
						v = 0.0;
					}
				}
				return v;
			}

		}
		#endregion


		#region 初始化及各種事件
		/// <summary>
		/// A null table clears the stored reference but leaves the list showing whatever names it
		/// had before.
		/// </summary>
		public void InitializeValueTable(ValueTable values)
		{
			this._values = values;
			if(this._values==null)
				return;

			_valueList.Items.Clear();
			foreach (DataRow row in this._values.Rows) 
			{
				_valueList.Items.Add(row[ValueTable.FIELD_NAME].ToString());
			}
		}

		private void _valueList_DoubleClick(object sender, System.EventArgs e)
		{
			object item = _valueList.SelectedItem;
			if (item != null) 
			{
				// A name may not directly follow a digit, dot, % or another braced name, so a
				// substituted value cannot run into a number.
				int len=_expression.Text.Length;
				if(len>0)
				{
					char last=_expression.Text[len-1];
					if(char.IsDigit(last)||last=='.'||last=='%'||last=='}')
						return;
				}
				string _expr="{"+item.ToString()+"}";
				this._expression.Text += _expr;
			}
		}

		/// <summary>
		/// Removes a single character, so deleting a braced name such as {A} takes three presses.
		/// </summary>
		private void _backSpace_Click(object sender, System.EventArgs e)
		{
			int len = _expression.Text.Length;
			if (len > 0) 
			{
				_expression.Text = _expression.Text.Substring(0,len-1);
			}
		}

		private void _clear_Click(object sender, System.EventArgs e)
		{
			_expression.Text = string.Empty;
		}

		/// <summary>
		/// Shared by digits 1 to 9 and the dot button; refused right after a closing brace so a
		/// number cannot run into a substituted name.
		/// </summary>
		private void _NUM_Click(object sender, System.EventArgs e)
		{
			string key=(sender as Button).Text;
			int len=_expression.Text.Length;

			if(len>0 && _expression.Text.Substring(len-1,1)=="}")
				return;

			_expression.Text += key;
		}

		/// <summary>
		/// Needs some text first and will not follow another operator, so "3+" then "*" stays "3+".
		/// </summary>
		private void _OP_Click(object sender, System.EventArgs e)
		{
			string key=(sender as Button).Text;
			int len=_expression.Text.Length;
			if (len==0) return;

			string last=_expression.Text.Substring(len-1,1);
			if (last=="+"||last=="-"||last=="/"||last=="*"||last=="=")
				return;

			_expression.Text += key;
		}

		/// <summary>
		/// Appends % only when Convert.ToInt16 accepts the last character, in effect a digit; after
		/// "5" the text becomes "5%", while after "." or "}" the exception is swallowed and nothing
		/// changes.
		/// </summary>
		private void _PERCENT_Click(object sender, System.EventArgs e)
		{
			string key=(sender as Button).Text;
			int len=_expression.Text.Length;
			if (len==0) return;

			string last=_expression.Text.Substring(len-1,1);
			try
			{
				Convert.ToInt16(last);
				_expression.Text += key;
			}
			catch
			{}
		}

		/// <summary>
		/// Zero is refused on empty text and after an operator, % or closing brace, so no number
		/// can begin with 0; "3" then 0 gives "30", but "3+" then 0 stays "3+".
		/// </summary>
		private void _zero_Click(object sender, System.EventArgs e)
		{
			string key=(sender as Button).Text;
			int len=_expression.Text.Length;
			if (len==0) return;

			string last=_expression.Text.Substring(len-1,1);
			if (last=="+"||last=="-"||last=="/"||last=="*"||last=="="||last=="%"||last=="}")
				return;
			_expression.Text += key;
		}

		#endregion

		/// <summary>
		/// On success the text is replaced by the result; on a syntax or evaluation error the text
		/// stays as typed and CalculateFailed is raised.
		/// </summary>
		private void _btnEqual_Click(object sender, System.EventArgs e)
		{
			string _new_expr=FixExpression(_expression.Text,_values);

			DataTable dt=new System.Data.DataTable();

			try
			{
				_expression.Text=dt.Compute(_new_expr,string.Empty).ToString();
			}
			catch(System.Data.SyntaxErrorException ex)
			{
				this.OnCalculateFailed(ex.Message);
			}
			catch(System.Data.EvaluateException ex)
			{
				this.OnCalculateFailed(ex.Message);
			}
		}

		/// <summary>
		/// Evaluates any given text against the current value table without touching the text box;
		/// any exception, including a result that will not convert to double, yields false with its
		/// message.
		/// </summary>
		public bool CheckExpression(string expression,out string error)
		{
			try
			{
				DataTable dt=new System.Data.DataTable();
				string _new_expr=FixExpression(expression,_values);
				double val=Convert.ToDouble(dt.Compute(_new_expr,string.Empty).ToString());
				error = string.Empty;
				return true;
			}
			catch(Exception e)
			{
				error=e.Message;
				return false;
			}
		}

		/// <summary>
		/// Percent is rewritten before names are substituted; with A = 200, "{A}*50%" becomes
		/// "{A}*50/100" and then "200*50/100".
		/// </summary>
		static private string FixExpression(string expression, ValueTable values)
		{
			string ret=expression.Replace("%","/100");
			ret=ret.Replace("[","(");
			ret=ret.Replace("]",")");
			if(values!=null)
			{
				foreach (DataRow row in values.Rows) 
				{
					string key = "{"+row[ValueTable.FIELD_NAME].ToString()+"}";
					string val = row[ValueTable.FIELD_VALUE].ToString();
					ret=ret.Replace(key, val);
				}
			}
			return ret;		
		}

		/// <summary>
		/// Usable without a control instance; on failure it returns 0 with hasError set to true, so
		/// a real result of 0 must be told apart by the flag.
		/// </summary>
		static public double Calculate(ValueTable values, string expression, ref bool hasError, ref string errorString)
		{
			string _new_expr=FixExpression(expression,values);
			DataTable dt=new System.Data.DataTable();
			double _value=0;

			try
			{
				_value = Convert.ToDouble(dt.Compute(_new_expr, string.Empty).ToString());
				hasError = false;
				errorString=string.Empty;
			}
			catch(Exception e)
			{
				hasError=true;
				errorString=e.Message;
				_value=0;
			}	
			return  _value;			
		}
	}
}
