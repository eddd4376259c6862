/*
 * Each test gets a new MainForm, because xUnit builds a new instance of the class per test, and
 * Dispose closes it afterwards. Helpers set boxes, press buttons and menu items by their control
 * names, then read the output box and list box. Every action therefore runs through the same
 * handlers and error reporting a user would. AddOneOfEach leaves Smith, Jones, Lee and Park at
 * rows 0 to 3.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElveVex.Tests
{
    /// <summary>
    /// Does each job through the main window as the program builds it, finding its controls by
    /// name.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        private readonly MainForm form = new MainForm();

        public MainFormTests()
        {
            // The window is shown as the program would show it before any control is used.
            this.form.Show();
        }

        public void Dispose()
        {
            this.form.Dispose();
        }

        private string Output
        {
            get { return this.form.Controls["Output"].Text; }
        }

        private ListBox StaffList
        {
            get { return (ListBox)this.form.Controls["StaffList"]; }
        }

        private void Fill(params string[] namesAndTexts)
        {
            // Arguments come in pairs: a control name, then its text. An odd count throws on the
            // last name.
            for (int i = 0; i < namesAndTexts.Length; i += 2)
                this.form.Controls[namesAndTexts[i]].Text = namesAndTexts[i + 1];
        }

        private void Click(string name)
        {
            ((Button)this.form.Controls[name]).PerformClick();
        }

        /// <summary>
        /// File is the first item on the strip, and its items are found by the Name MainForm gave
        /// them.
        /// </summary>
        private void Menu(string name)
        {
            ((ToolStripMenuItem)this.form.MainMenuStrip.Items[0]).DropDownItems[name].PerformClick();
        }

        /// <summary>
        /// Boxes not named keep their earlier text on the same form. After the Sales row,
        /// Commission still reads 0.1 when Lee is added.
        /// </summary>
        private void Add(EType type, string id, string lastName, params string[] pay)
        {
            ((ComboBox)this.form.Controls["Type"]).SelectedItem = type;
            this.Fill("EmpID", id, "FirstName", "Ann", "MiddleInitial", "B", "LastName", lastName);
            this.Fill(pay);
            this.Click("Add");
        }

        private void AddOneOfEach()
        {
            this.Add(EType.SALARY, "1", "Smith", "MonthlySalary", "5000");
            this.Add(EType.SALES, "2", "Jones", "MonthlySalary", "4000", "Commission", "0.1", "GrossSales", "9000");
            this.Add(EType.HOURLY, "3", "Lee", "HourlyRate", "20", "HoursWorked", "40");
            this.Add(EType.CONTRACT, "4", "Park", "ContractWage", "30000", "Agency", "Acme");
        }

        [Fact]
        public void AddsEachTypeToTheStaffList()
        {
            this.AddOneOfEach();

            Assert.Equal(new[] { "Employee 1: Ann B Smith", "Employee 2: Ann B Jones", "Employee 3: Ann B Lee", "Employee 4: Ann B Park" },
                this.StaffList.Items.Cast<string>());
            // Selecting row 1 runs ShowSelected, which fills the pay boxes and the output from
            // Jones.
            this.StaffList.SelectedIndex = 1;
            Assert.Equal("0.1", this.form.Controls["Commission"].Text);
            Assert.Contains("(Sales)", this.Output);
        }

        [Fact]
        public void FindsByIDAndByLastName()
        {
            this.AddOneOfEach();

            this.Fill("EmpID", "2");
            this.Click("Find by ID");
            // ID 2 is Jones, added second, so the match is row 1.
            Assert.Equal(1, this.StaffList.SelectedIndex);
            this.Fill("LastName", "Lee");
            this.Click("Find by last name");
            Assert.Equal(2, this.StaffList.SelectedIndex);
            this.Fill("LastName", "Nobody");
            this.Click("Find by last name");
            // With no match, the selection stays where it was and only the output changes.
            Assert.Equal("No employee matches.", this.Output);
        }

        [Fact]
        public void UpdatesTheSelectedEmployeesFieldsAndPay()
        {
            this.AddOneOfEach();
            this.StaffList.SelectedIndex = 2;

            // The EmpID edit is ignored by Update while LastName and HourlyRate take effect.
            this.Fill("EmpID", "9", "LastName", "Lane", "HourlyRate", "25");
            this.Click("Update");

            Assert.Equal("Employee 3: Ann B Lane", this.StaffList.Items[2]);
            // The rate is read back from the employee after re-selection, not just left in the
            // box.
            Assert.Equal("25", this.form.Controls["HourlyRate"].Text);
            Assert.Contains("(Hourly)", this.Output);
        }

        [Fact]
        public void AddsAndShowsCoursesAndTheirReimbursement()
        {
            this.Add(EType.SALARY, "1", "Smith", "MonthlySalary", "5000");
            this.Fill("CourseID", "C1", "Description", "Math", "Grade", "3.5", "DateApproved", "2015-02-01", "CreditHours", "4", "Year", "2015");
            this.Click("Add course");
            // The same course ID a second time is refused and reported, so only one course
            // remains.
            this.Click("Add course");
            Assert.Equal("The employee already has a course with that course ID.", this.Output);

            this.Click("Show courses");
            Assert.Contains("Course ID: C1, Description: Math", this.Output);
            this.Click("Reimbursement");
            // A single 4-credit course with grade 3.5 is reimbursed in full for a Salary employee.
            Assert.StartsWith("Reimbursed for a total of 4 credits over 1 semesters.", this.Output);
        }

        [Fact]
        public void SavesClosesAndOpensTheStaffAgain()
        {
            // A unique temporary path keeps runs from reading each other's files.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".edb");
            this.AddOneOfEach();
            // Disposing the timer after the menu action returns stops it if no dialog appeared.
            using (FileDialogs.Answer(path))
                this.Menu("Save");
            Assert.True(File.Exists(path));
            this.Menu("Close");
            Assert.Empty(this.StaffList.Items);

            using (FileDialogs.Answer(path))
                this.Menu("Open");

            // All four come back in key order, the order they were saved in.
            Assert.Equal(4, this.StaffList.Items.Count);
            this.StaffList.SelectedIndex = 3;
            Assert.Equal("Acme", this.form.Controls["Agency"].Text);
        }

        [Fact]
        public void AnEmptyPayFieldIsReportedAndAddsNothing()
        {
            // An empty MonthlySalary fails to parse before the employee is added.
            this.Add(EType.SALARY, "1", "Smith", "MonthlySalary", "");

            Assert.Equal("Each number field needs a number.", this.Output);
            Assert.Empty(this.StaffList.Items);
        }
    }
}
