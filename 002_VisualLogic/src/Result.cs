using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace VisualLogic
{
    /// <summary>
    /// Modeless window that shows a translation's answers, its errors or a network's report, one
    /// string a line, in a read-only text box whose text can be selected and copied.
    /// </summary>
    public class Result : Form
    {
        public Result(List<string> lines)
        {
            TextBox txtResult = new TextBox();
            txtResult.Multiline = true;
            txtResult.ReadOnly = true;
            txtResult.WordWrap = false;
            txtResult.ScrollBars = ScrollBars.Both;
            txtResult.Dock = DockStyle.Fill;
            txtResult.Font = new Font(FontFamily.GenericMonospace, 10);
            txtResult.Lines = lines.ToArray();
            this.Size = new Size(600, 400);
            this.Text = "Result";
            this.Controls.Add(txtResult);
        }
    }
}
