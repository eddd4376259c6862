using System.Collections.Generic;

namespace ElveVex
{
    /// <summary>
    /// The database file as the main window uses it: FileIO is the one that reads and writes it.
    /// </summary>
    public interface IFileAccess
    {
        SortedDictionary<uint, Employee> EmployeeDB { get; set; }

        void OpenFileDB();

        void WriteFileDB();

        void CloseFileDB();

        bool FileError();
    }
}
