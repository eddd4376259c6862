/*
 * Checks the employee types, the staff list and the file reading and writing without the window.
 * Make builds any of four types with fixed personal data and pay. The file tests still answer file
 * dialogs through FileDialogs, so they need a message loop like the window tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ElveVex.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Any type name other than the first three yields a Contract.
        /// </summary>
        private static Employee Make(string type, string id = "1", string lastName = "Smith")
        {
            switch (type)
            {
                case "Salary":
                    return new Salary(id, "Ann", "B", lastName, "Single", "IT", "Dev", "2020", "Full", 5000);
                case "Sales":
                    return new Sales(id, "Ann", "B", lastName, "Single", "IT", "Dev", "2020", "Full", 4000, 0.1, 9000);
                case "Hourly":
                    return new Hourly(id, "Ann", "B", lastName, "Single", "IT", "Dev", "2020", "Full", 20, 40);
                default:
                    return new Contract(id, "Ann", "B", lastName, "Single", "IT", "Dev", "2020", "Full", 30000, "Acme");
            }
        }

        [Theory]
        [InlineData("Salary", 6, "minimum semester GPA of 3, up to 6 credits")]
        [InlineData("Sales", 10, "minimum semester GPA of 2, up to 5 credits")]
        [InlineData("Hourly", 3, "minimum semester GPA of 3.33, up to 3 credits")]
        [InlineData("Contract", 0, "minimum semester GPA of 0, up to 0 credits")]
        public void ReimbursementCountsEverySemesterAndPaysUnderTheTypesMinimumAndCap(string type, double credits, string rule)
        {
            Employee employee = Make(type);
            // Spring 2012 averages 2.4 weighted by hours (3.0 unweighted) over 10 hours.
            employee.AddCourse("A", "Art", 4.0, "2012-01-01", 2, 2012, 0);
            employee.AddCourse("B", "Biology", 2.0, "2012-01-01", 8, 2012, 0);
            // Fall 2019 averages 3.5 over 10 hours.
            employee.AddCourse("C", "Chemistry", 3.5, "2019-09-01", 10, 2019, 1);

            string result = employee.ReimbursedCredits();

            Assert.StartsWith("Reimbursed for a total of " + credits + " credits over 2 semesters.", result);
            Assert.Contains(rule, result);
        }

        [Fact]
        public void ARepeatedCourseIDOrAYearOutOfRangeIsRefusedAndCoursesListInIDOrder()
        {
            Employee employee = Make("Sales");
            employee.AddCourse("B2", "Biology", 3.0, "2015-01-01", 3, 2015, 0);
            employee.AddCourse("A1", "Art", 3.0, "2015-01-01", 1, 2015, 0);

            Assert.Throws<ArgumentException>(() => employee.AddCourse("B2", "Botany", 3.0, "2015-01-01", 1, 2015, 0));
            // 2020 falls outside the accepted years and is refused.
            Assert.Throws<IndexOutOfRangeException>(() => employee.AddCourse("C3", "Chemistry", 3.0, "2020-01-01", 1, 2020, 0));

            // Only the 3 + 1 credits of the two accepted courses count, all in one semester.
            Assert.StartsWith("Reimbursed for a total of 4 credits over 1 semesters.", employee.ReimbursedCredits());
            string courses = employee.ShowCourses();
            // Courses are listed by ID, so A1 comes before B2 though it was added second.
            Assert.True(courses.IndexOf("Course ID: A1") < courses.IndexOf("Course ID: B2"));
            Assert.DoesNotContain("Botany", courses);
            Assert.DoesNotContain("Chemistry", courses);
        }

        [Fact]
        public void SearchesGiveTheFirstMatchOrNull()
        {
            BusinessRules staff = new BusinessRules();
            Employee first = Make("Salary", "7", "Lee");
            Employee second = Make("Hourly", "7", "Lee");
            // Two employees share ID 7 and last name Lee, so both searches must choose between
            // them.
            staff.Add(Make("Contract", "1", "Smith"));
            staff.Add(first);
            staff.Add(second);

            // Both searches are expected to return the earlier-added object itself.
            Assert.Same(first, staff.SearchByID("7"));
            Assert.Same(first, staff.SearchByLastName("Lee"));
            Assert.Null(staff.SearchByID("8"));
            Assert.Null(staff.SearchByLastName("Park"));
        }

        [Fact]
        public void AWrittenDatabaseOpensWithEveryFieldTypePayAndCourse()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".edb");
            FileIO written = new FileIO();
            Sales sales = (Sales)Make("Sales", "2", "Jones");
            sales.AddCourse("C1", "Math", 3.5, "2015-02-01", 4, 2015, 0);
            // Keys 0 and 1 should come back unchanged after the round trip.
            written.EmployeeDB.Add(0, Make("Contract"));
            written.EmployeeDB.Add(1, sales);
            using (FileDialogs.Answer(path))
                written.WriteFileDB();
            Assert.True(File.Exists(path));

            FileIO read = new FileIO();
            using (FileDialogs.Answer(path))
                read.OpenFileDB();

            Assert.False(read.FileError());
            Assert.Equal(new uint[] { 0, 1 }, read.EmployeeDB.Keys);
            Assert.Equal("Acme", ((Contract)read.EmployeeDB[0]).Agency);
            Sales opened = (Sales)read.EmployeeDB[1];
            // Strings and doubles are both compared, so each pay field must survive the file
            // exactly.
            Assert.Equal(new object[] { "2", "Sales", "Jones", "Dev", 4000.0, 0.1, 9000.0 },
                new object[] { opened.EmpID, opened.EmpType, opened.LastName, opened.Title, opened.MonthlySalary, opened.Commission, opened.GrossSales });
            Assert.Equal(sales.ShowCourses(), opened.ShowCourses());
            Assert.Equal(sales.ReimbursedCredits(), opened.ReimbursedCredits());
        }

        [Fact]
        public void AFileThatIsNotADatabaseIsAnErrorAndLoadsNothing()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".edb");
            File.WriteAllText(path, "hello");
            FileIO file = new FileIO();
            // The entry placed before the failed open shows that a bad file also empties the
            // dictionary.
            file.EmployeeDB.Add(0, Make("Salary"));

            using (FileDialogs.Answer(path))
                file.OpenFileDB();

            Assert.True(file.FileError());
            Assert.Empty(file.EmployeeDB);
        }
    }
}
