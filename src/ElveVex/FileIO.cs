/*
 * Loads and saves the employee database as a binary-serialized sorted dictionary keyed by unsigned
 * ID, using Windows Forms dialogs to pick the file. OpenFileDB first clears the current data, then
 * asks for a file, keeps its path and reads it. WriteFileDB writes back to the kept path, or
 * prompts for one when none is kept. openError records a cancelled open or a file that failed to
 * deserialize, and callers read it through FileError after opening. Deserialization goes through a
 * binder that limits which types the file may name.
 */
using System.Windows.Forms;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

namespace ElveVex
{
    public class FileIO: IFileAccess
    {
        public SortedDictionary<uint, Employee> EmployeeDB { get; set; } // uniqueID, Employee object
        /// <summary>
        /// The binder is consulted for each type named in the stream. A rejected type throws
        /// SerializationException, which ReadFileDB catches.
        /// </summary>
        private readonly IFormatter formatter = new BinaryFormatter { Binder = new EmployeeDBBinder() };
        private FileStream readFile;
        /// <summary>
        /// Empty means no file is current. OpenFileDB sets this path and CloseFileDB clears it.
        /// </summary>
        private string filePath = "";
        private bool openError = false;

        public FileIO()
        {
            EmployeeDB = new SortedDictionary<uint, Employee>();
        }

        public void WriteFileDB()
        {
            if (filePath == "")
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Employee Database Files|*.edb";
                saveFileDialog.Title = "Save Employee Database File.";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Saving through the dialog leaves filePath empty, so the next save prompts
                    // again.
                    Stream fs = saveFileDialog.OpenFile();
                    formatter.Serialize(fs, EmployeeDB);
                    fs.Close();
                }
            }
            else
            {
                // FileMode.Create truncates any existing file at the kept path before writing.
                FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                formatter.Serialize(fs, EmployeeDB);
                fs.Close();
            }
        }

        public void ReadFileDB()
        {
            try
            {
                // Reads from the stream that OpenFileDB opened just before calling this method.
                this.EmployeeDB = (SortedDictionary<uint, Employee>)formatter.Deserialize(readFile);
            }
            catch (SerializationException) { CloseFileDB(); openError = true; }

            // Runs on both the success path and the SerializationException path.
            this.readFile.Close();
        }

        public void OpenFileDB()
        {
            // Because clearing happens first, a cancelled dialog leaves an empty database and no
            // path.
            CloseFileDB();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Employee Database Files|*.edb";
            openFileDialog.Title = "Open Employee Database File.";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.readFile = (FileStream)openFileDialog.OpenFile();
                filePath = openFileDialog.FileName;
                // Reset before reading so that only this read can set the flag.
                openError = false;
                ReadFileDB();
            }
            else
                openError = true;
        }

        public void CloseFileDB()
        {
            this.filePath = "";
            this.EmployeeDB.Clear();
        }

        public bool FileError()
        {
            return openError;
        }

        // Only lets the database file load this program's own types and the collections that hold them.
        private sealed class EmployeeDBBinder : SerializationBinder
        {
            /// <summary>
            /// Passing false makes an unknown type resolve to null rather than throw, and IsAllowed
            /// then rejects it.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (!IsAllowed(type))
                    throw new SerializationException("Type not allowed in employee database file: " + typeName);
                return type;
            }

            /// <summary>
            /// Checks arrays by their element type and generic types by each type argument before
            /// checking the type itself. For example, SortedDictionary&lt;uint, Employee&gt; passes
            /// because uint is primitive, Employee is in this assembly, and the dictionary lives in
            /// System.Collections.Generic.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type == null)
                    return false;
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                    return true;
                if (type.IsGenericType)
                {
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!IsAllowed(argument))
                            return false;
                    }
                }
                // Any type from Employee's assembly passes, including Contract and Course.
                if (type.Assembly == typeof(Employee).Assembly)
                    return true;
                return type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
