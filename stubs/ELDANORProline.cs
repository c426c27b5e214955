// Stand-in for ELDANORProline, the program that the launcher keeps up to date and starts:
// a window that says it was started and with which arguments.
using System;
using System.Windows.Forms;

public class ELDANORProline
{
    [STAThread]
    public static void Main(string[] args)
    {
        Form form = new Form { Text = "ELDANORProline", Width = 420, Height = 120 };
        form.Controls.Add(new Label { Dock = DockStyle.Fill, Text = "ELDANORProline started with arguments: " + string.Join(" ", args) });
        Application.Run(form);
    }
}
