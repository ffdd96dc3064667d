// Stand-in for the Infragistics controls, which no package serves: the members the client calls, on the WinForms controls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public class ValueList
	{
		public Dictionary<string,string> ValueListItems { get; } = new Dictionary<string,string>();
	}

	public class ValueListsCollection : Dictionary<string,ValueList>
	{
		public ValueList Add(string key)
		{
			ValueList valueList=new ValueList();
			Add(key,valueList);
			return valueList;
		}
	}
}

namespace Infragistics.Win.Misc
{
	public class UltraLabel : Label {}
	public class UltraButton : Button {}
}

namespace Infragistics.Win.UltraWinEditors
{
	public class UltraTextEditor : TextBox {}
}

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Infragistics has many column styles, but this stub has just two, and it acts only on Button,
	/// by swapping in a DataGridViewButtonColumn.
	/// </summary>
	public enum ColumnStyle { Default, Button }

	public class UltraGridColumn
	{
		public ValueList ValueList { get; set; }
		public ColumnStyle Style { get; set; }
	}

	// Column settings by key, made on first use so that they can be set before the grid is bound.
	public class ColumnsCollection : Dictionary<string,UltraGridColumn>
	{
		public new UltraGridColumn this[string key]
		{
			get
			{
				UltraGridColumn column;
				if(!TryGetValue(key,out column))
					Add(key,column=new UltraGridColumn());
				return column;
			}
		}
	}

	public class UltraGridBand
	{
		public ColumnsCollection Columns { get; } = new ColumnsCollection();
	}

	public class UltraGridLayout
	{
		public List<UltraGridBand> Bands { get; } = new List<UltraGridBand> { new UltraGridBand() };
		public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
	}

	public class InitializeLayoutEventArgs : EventArgs
	{
		public UltraGridLayout Layout { get; set; }
	}

	public class UltraGridCell
	{
		public DataGridViewRow Row { get; set; }
	}

	public class CellEventArgs : EventArgs
	{
		public UltraGridCell Cell { get; set; }
	}

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void CellEventHandler(object sender, CellEventArgs e);

	public class UltraGrid : DataGridView
	{
		public UltraGridLayout DisplayLayout { get; } = new UltraGridLayout();
		public event InitializeLayoutEventHandler InitializeLayout;
		public event CellEventHandler ClickCellButton;

		public UltraGrid()
		{
			AllowUserToAddRows=false;
		}

		public void DataBind()
		{
			if(InitializeLayout!=null)
				InitializeLayout(this,new InitializeLayoutEventArgs { Layout=DisplayLayout });
			foreach(KeyValuePair<string,UltraGridColumn> setting in DisplayLayout.Bands[0].Columns)
			{
				DataGridViewColumn column=Columns[setting.Key];
				if(setting.Value.Style==ColumnStyle.Button && column!=null && !(column is DataGridViewButtonColumn))
				{
					int index=column.Index;
					Columns.Remove(column);
					Columns.Insert(index,new DataGridViewButtonColumn { Name=setting.Key, DataPropertyName=setting.Key, HeaderText=setting.Key });
				}
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// The caption goes into the top-left header cell and widens the row headers to fit it,
			// rather than into a caption area above the grid as in Infragistics.
			TopLeftHeaderCell.Value=Text;
			RowHeadersWidth=TextRenderer.MeasureText(Text,Font).Width+16;
			base.OnTextChanged(e);
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			UltraGridColumn column;
			string displayText;
			// Display text is found by the value's ToString in a string dictionary, so any value
			// whose string form matches a key is replaced.
			if(e.Value!=null && DisplayLayout.Bands[0].Columns.TryGetValue(Columns[e.ColumnIndex].Name,out column) && column.ValueList!=null
				&& column.ValueList.ValueListItems.TryGetValue(e.Value.ToString(),out displayText))
			{
				e.Value=displayText;
				e.FormattingApplied=true;
			}
			base.OnCellFormatting(e);
		}

		protected override void OnCellContentClick(DataGridViewCellEventArgs e)
		{
			base.OnCellContentClick(e);
			if(e.RowIndex>=0 && Columns[e.ColumnIndex] is DataGridViewButtonColumn && ClickCellButton!=null)
				ClickCellButton(this,new CellEventArgs { Cell=new UltraGridCell { Row=Rows[e.RowIndex] } });
		}
	}
}
