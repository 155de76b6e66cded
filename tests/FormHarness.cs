using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValnoZa.NetModuleSearch.Configuration;

/// <summary>
/// Opens MainForm as the program does, in a working folder of its own holding copies of the
/// data files, and reaches its private members the way its event handlers use them.
/// </summary>
sealed class FormHarness : IDisposable
{
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    readonly string oldDirectory = Environment.CurrentDirectory;
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "nms-" + Guid.NewGuid().ToString("N"));
    public readonly MainForm Form;

    public FormHarness(string language = "English")
    {
        string source = AppDomain.CurrentDomain.BaseDirectory;
        foreach (var dir in new[] { "Language", "expandCodes" })
        {
            Directory.CreateDirectory(Path.Combine(Folder, dir));
            foreach (var file in Directory.GetFiles(Path.Combine(source, dir)))
            {
                File.Copy(file, Path.Combine(Folder, dir, Path.GetFileName(file)));
            }
        }
        File.WriteAllText(LanguageFile, "<Softimite Language=\"" + language + "\" />");
        Environment.CurrentDirectory = Folder;
        Form = new MainForm();
        Form.Show();
        Application.DoEvents();
    }

    public string LanguageFile { get { return Path.Combine(Folder, "Language", "Language.xml"); } }

    public T Get<T>(string field)
    {
        return (T)typeof(MainForm).GetField(field, Private).GetValue(Form);
    }

    public void Set(string field, object value)
    {
        typeof(MainForm).GetField(field, Private).SetValue(Form, value);
    }

    public object Call(string method, params object[] args)
    {
        return typeof(MainForm).GetMethod(method, Private).Invoke(Form, args);
    }

    /// <summary>
    /// Runs a background job's DoWork handler on this thread, as its worker would.
    /// </summary>
    public HandleResult Run(string handler, object argument = null)
    {
        var e = new DoWorkEventArgs(argument);
        Call(handler, null, e);
        return (HandleResult)e.Result;
    }

    /// <summary>
    /// Runs the action and returns the text of the message box it shows, closing the box.
    /// </summary>
    public string ShownMessage(Action action)
    {
        string text = null;
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                {
                    text = (string)box.GetType().GetField("msgbox_text", Private).GetValue(box);
                    box.Close();
                }
            };
            timer.Start();
            action();
            for (int i = 0; i < 200 && text == null; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }
        return text;
    }

    public void Dispose()
    {
        Form.Close();
        Form.Dispose();
        Environment.CurrentDirectory = oldDirectory;
        Directory.Delete(Folder, true);
    }
}
