/*
 * Builds every box and button from three field-name arrays and finds each box later by name
 * through Controls[name]. Button actions read those boxes, build or update an Employee of the type
 * picked in the type box, and keep it in the BusinessRules list. The list box mirrors that list by
 * position: row i is staff[i]. ShowStaff must run after each change to staff so the two keep
 * matching. The File menu copies the staff into the IFileAccess dictionary keyed by position on
 * save, and loads it back in key order on open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ElveVex
{
    /// <summary>
    /// The main window: adds, finds and updates staff, adds and shows their courses and
    /// reimbursement, and opens, saves and closes the database file. Each control is named after
    /// the field it holds.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// AddEmployee and UpdateSelected read PersonalFields by position: p[0] is EmpID and p[8]
        /// is Benefits. Reordering the array therefore changes which constructor argument each box
        /// feeds. ShowSelected also looks up properties with these names by reflection.
        /// </summary>
        private static readonly string[] PersonalFields = { "EmpID", "FirstName", "MiddleInitial", "LastName", "MaritalStatus", "Department", "Title", "Date", "Benefits" };
        private static readonly string[] PayFields = { "MonthlySalary", "Commission", "GrossSales", "HourlyRate", "HoursWorked", "ContractWage", "Agency" };
        /// <summary>
        /// Six rows from y 35 end with a box at 35 + 26 * 5 = 165, which leaves the next row, y
        /// 191, free for the Season box.
        /// </summary>
        private static readonly string[] CourseFields = { "CourseID", "Description", "Grade", "DateApproved", "CreditHours", "Year" };

        private readonly BusinessRules staff = new BusinessRules();
        private readonly IFileAccess fileAccess = new FileIO();
        /// <summary>
        /// DropDownList lets the user pick only an item that was added, so SelectedItem always
        /// holds a boxed EType that AddEmployee can cast.
        /// </summary>
        private readonly ComboBox typeBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox seasonBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListBox staffList = new ListBox { Name = "StaffList", Bounds = new Rectangle(10, 335, 350, 215) };
        private readonly TextBox output = new TextBox { Name = "Output", Bounds = new Rectangle(370, 335, 350, 215), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };

        public MainForm()
        {
            this.Text = "ElveVex";
            this.ClientSize = new Size(730, 560);
            // Items go in enum declaration order, and index 0 preselects the first one.
            foreach (EType type in Enum.GetValues(typeof(EType)))
                this.typeBox.Items.Add(type);
            this.typeBox.SelectedIndex = 0;
            // AddCourse passes the season's index, not its text, so Spring must stay at 0 and Fall
            // at 1.
            this.seasonBox.Items.AddRange(new object[] { "Spring", "Fall" });
            this.seasonBox.SelectedIndex = 0;
            this.AddField("Type", this.typeBox, 10, 35);
            // The personal column starts one 26-pixel row below the Type box at y 35.
            this.AddColumn(PersonalFields, 10, 61);
            this.AddColumn(PayFields, 250, 35);
            this.AddColumn(CourseFields, 490, 35);
            this.AddField("Season", this.seasonBox, 490, 191);
            // Every button sits at y 300. Each x is the previous button's x plus its width plus 2,
            // so Update starts at 10 + 80 + 2 = 92.
            this.AddButton("Add", 10, 80, this.AddEmployee);
            this.AddButton("Update", 92, 80, this.UpdateSelected);
            // The search result may be null, and SelectEmployee reports that as no match.
            this.AddButton("Find by ID", 174, 95, () => this.SelectEmployee(this.staff.SearchByID(this.Controls["EmpID"].Text)));
            this.AddButton("Find by last name", 271, 125, () => this.SelectEmployee(this.staff.SearchByLastName(this.Controls["LastName"].Text)));
            this.AddButton("Add course", 398, 100, this.AddCourse);
            // Selected throws when no row is chosen, and AddButton's handler turns that into a
            // message.
            this.AddButton("Show courses", 500, 105, () => this.Report(this.Selected().ShowCourses()));
            this.AddButton("Reimbursement", 607, 115, () => this.Report(this.Selected().ReimbursedCredits()));
            this.staffList.SelectedIndexChanged += this.ShowSelected;
            this.Controls.Add(this.staffList);
            this.Controls.Add(this.output);

            ToolStripMenuItem file = new ToolStripMenuItem("File");
            // Each item's Name lets DropDownItems[name] find it.
            file.DropDownItems.Add("Open", null, (sender, args) => this.OpenFile()).Name = "Open";
            file.DropDownItems.Add("Save", null, (sender, args) => this.SaveFile()).Name = "Save";
            file.DropDownItems.Add("Close", null, (sender, args) => this.CloseFile()).Name = "Close";
            // Exit closes the window without saving.
            file.DropDownItems.Add("Exit", null, (sender, args) => this.Close()).Name = "Exit";
            this.MainMenuStrip = new MenuStrip();
            this.MainMenuStrip.Items.Add(file);
            this.Controls.Add(this.MainMenuStrip);
        }

        /// <summary>
        /// Puts a label and its box at x, y; the box is named after the label.
        /// </summary>
        private void AddField(string name, Control box, int x, int y)
        {
            // The label is lowered 3 pixels so its text lines up with the 20-pixel box beside it.
            this.Controls.Add(new Label { Text = name, Location = new Point(x, y + 3), AutoSize = true });
            box.Name = name;
            // The box starts 100 pixels right of the label and is 130 wide. A column therefore
            // spans 230 pixels, and columns at x 10, 250 and 490 leave 10-pixel gaps.
            box.Bounds = new Rectangle(x + 100, y, 130, 20);
            this.Controls.Add(box);
        }

        private void AddColumn(string[] names, int x, int y)
        {
            // Rows are 26 apart: a 20-pixel box plus a 6-pixel gap.
            for (int i = 0; i < names.Length; i++)
                this.AddField(names[i], new TextBox(), x, y + 26 * i);
        }

        /// <summary>
        /// Adds a button whose action reports its mistakes in the output box instead of throwing.
        /// </summary>
        private void AddButton(string text, int x, int width, Action action)
        {
            // The button is named by its text, so Controls["Add course"] finds it.
            Button button = new Button { Text = text, Name = text, Bounds = new Rectangle(x, 300, width, 25) };
            button.Click += (sender, args) =>
            {
                // Any exception these catches do not handle leaves the Click handler.
                try
                {
                    action();
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                    // double.Parse of an empty or non-numeric box throws FormatException. The
                    // throw happens before the staff is changed.
                    this.Report("Each number field needs a number.");
                }
                catch (InvalidOperationException e)
                {
                    this.Report(e.Message);
                }
                catch (ArgumentException)
                {
                    // Every ArgumentException the action throws gets this message.
                    this.Report("The employee already has a course with that course ID.");
                }
                catch (IndexOutOfRangeException)
                {
                    this.Report("The year must be from 2010 to 2019.");
                }
            };
            this.Controls.Add(button);
        }

        /// <summary>
        /// double.Parse uses the current culture, so the decimal separator it accepts depends on
        /// the machine's settings.
        /// </summary>
        private double Number(string name)
        {
            return double.Parse(this.Controls[name].Text);
        }

        private Employee Selected()
        {
            // A ListBox reports -1 when no row is selected.
            if (this.staffList.SelectedIndex < 0)
                throw new InvalidOperationException("Select an employee first.");
            return this.staff[this.staffList.SelectedIndex];
        }

        private void Report(string text)
        {
            // The multiline TextBox breaks lines only at "\r\n", so a bare "\n" from the employee
            // text would not start a new line.
            this.output.Text = text.Replace("\n", "\r\n");
        }

        private void AddEmployee()
        {
            string[] p = Array.ConvertAll(PersonalFields, name => this.Controls[name].Text);
            Employee employee;
            // The switch reads the boxed EType that DropDownList guarantees.
            switch ((EType)this.typeBox.SelectedItem)
            {
                case EType.SALARY:
                    employee = new Salary(p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], this.Number("MonthlySalary"));
                    break;
                case EType.SALES:
                    employee = new Sales(p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], this.Number("MonthlySalary"), this.Number("Commission"), this.Number("GrossSales"));
                    break;
                case EType.HOURLY:
                    employee = new Hourly(p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], this.Number("HourlyRate"), this.Number("HoursWorked"));
                    break;
                // The default branch covers CONTRACT and any EType not named above.
                default:
                    employee = new Contract(p[0], p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], this.Number("ContractWage"), this.Controls["Agency"].Text);
                    break;
            }
            // Add runs only after every Number call has succeeded, so a bad field adds nothing.
            // Re-listing and then selecting the new object triggers ShowSelected, which fills the
            // boxes back from it.
            this.staff.Add(employee);
            this.ShowStaff();
            this.SelectEmployee(employee);
        }

        /// <summary>
        /// Calls the selected employee's own Update overload; its ID and type stay.
        /// </summary>
        private void UpdateSelected()
        {
            Employee employee = this.Selected();
            // p[0], the EmpID box, is never passed on, so editing it has no effect. Changing EmpID
            // to 9 still leaves "Employee 3" in the list.
            string[] p = Array.ConvertAll(PersonalFields, name => this.Controls[name].Text);
            // The first type test that matches picks the overload, so this order decides the
            // result for any object that matches more than one test.
            if (employee is Sales sales)
                sales.Update(p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], this.Number("MonthlySalary"), this.Number("Commission"), this.Number("GrossSales"));
            else if (employee is Salary salary)
                salary.Update(p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], this.Number("MonthlySalary"));
            else if (employee is Hourly hourly)
                hourly.Update(p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], this.Number("HourlyRate"), this.Number("HoursWorked"));
            else
                ((Contract)employee).Update(p[1], p[2], p[3], p[4], p[5], p[6], p[7], p[8], this.Number("ContractWage"), this.Controls["Agency"].Text);
            // Clearing the list drops the selection, so SelectEmployee re-selects the employee and
            // refreshes the boxes from its stored values.
            this.ShowStaff();
            this.SelectEmployee(employee);
        }

        private void AddCourse()
        {
            Employee employee = this.Selected();
            // All arguments are parsed before AddCourse runs, so a bad number or year leaves the
            // course list unchanged. The season goes in as 0 for Spring or 1 for Fall.
            employee.AddCourse(this.Controls["CourseID"].Text, this.Controls["Description"].Text, this.Number("Grade"), this.Controls["DateApproved"].Text,
                this.Number("CreditHours"), int.Parse(this.Controls["Year"].Text), this.seasonBox.SelectedIndex);
            this.Report("Course added.");
        }

        /// <summary>
        /// Selects the given employee in the list, or says there is no match for null.
        /// </summary>
        private void SelectEmployee(Employee employee)
        {
            for (int i = 0; i < this.staff.Count(); i++)
            {
                // Rows are compared with Employee's == operator. A null argument finds no row
                // unless the list holds a null, and then falls through to the report.
                if (this.staff[i] == employee)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, which runs ShowSelected.
                    this.staffList.SelectedIndex = i;
                    return;
                }
            }
            this.Report("No employee matches.");
        }

        /// <summary>
        /// Fills the boxes from the selected employee's public properties, its type and its pay.
        /// </summary>
        private void ShowSelected(object sender, EventArgs args)
        {
            // The event also fires when the index becomes -1, and then there is nothing to show.
            if (this.staffList.SelectedIndex < 0)
                return;
            Employee employee = this.staff[this.staffList.SelectedIndex];
            // EmpType is parsed ignoring case, so "Sales" yields EType.SALES.
            this.typeBox.SelectedItem = Enum.Parse(typeof(EType), employee.EmpType, true);
            foreach (string name in PersonalFields.Concat(PayFields))
            {
                // A field with no property on this employee's type gets an empty box, which clears
                // any text left over from the previous selection.
                PropertyInfo property = employee.GetType().GetProperty(name);
                // Convert.ToString formats with the current culture. In a culture that uses a
                // point, 0.1 shows as "0.1".
                this.Controls[name].Text = property == null ? "" : Convert.ToString(property.GetValue(employee));
            }
            this.Report(employee.ToString() + " (" + employee.EmpType + ")");
        }

        private void ShowStaff()
        {
            // The list is rebuilt from scratch so row i always equals staff[i].
            this.staffList.Items.Clear();
            for (int i = 0; i < this.staff.Count(); i++)
                this.staffList.Items.Add(this.staff[i].ToString());
        }

        private void OpenFile()
        {
            this.fileAccess.OpenFileDB();
            // The staff is cleared before the error check, so a failed open also empties the
            // window.
            this.staff.Clear();
            if (this.fileAccess.FileError())
                this.Report("The file could not be opened.");
            else
            {
                // Values of a SortedDictionary enumerate in key order, so the list follows the
                // keys.
                foreach (Employee employee in this.fileAccess.EmployeeDB.Values)
                    this.staff.Add(employee);
                this.Report("Opened " + this.staff.Count() + " employees.");
            }
            this.ShowStaff();
        }

        private void SaveFile()
        {
            // A fresh dictionary keyed 0 to n-1 means keys left from an opened file do not
            // survive. For example, three staff are saved as keys 0, 1 and 2.
            this.fileAccess.EmployeeDB = new SortedDictionary<uint, Employee>();
            for (int i = 0; i < this.staff.Count(); i++)
                this.fileAccess.EmployeeDB.Add((uint)i, this.staff[i]);
            // Nothing is reported after a save.
            this.fileAccess.WriteFileDB();
        }

        private void CloseFile()
        {
            // Unsaved changes are dropped along with the list.
            this.fileAccess.CloseFileDB();
            this.staff.Clear();
            this.ShowStaff();
            this.Report("The file is closed.");
        }
    }
}
