/*
 * Base for all employee kinds. It holds identity and job fields, records courses, and keeps
 * running per-semester totals so reimbursement can be worked out semester by semester. AddCourse
 * checks that the year and season fit a 10-by-2 semester grid, stores the course by ID, and then
 * adds to the matching grid cells. ReimbursedCredits walks that grid against minGPA and
 * maxCredits. Both limits start at 0 and can be set only by subclasses. With both left at 0, every
 * semester passes the GPA test but adds 0 credits.
 */
using System;
using System.Collections.Generic;

namespace ElveVex
{
    [Serializable]
    public abstract class Employee
    {
        /// <summary>
        /// Year that maps to row 0 of both semester grids, so the 10 rows cover 2010 to 2019.
        /// </summary>
        private const int EDUCATION_START_YEAR = 2010;

        /// <summary>
        /// EmpID and EmpType have no setter, so only the constructor assigns them and Update leaves
        /// them alone.
        /// </summary>
        public string EmpID { get; }
        public string EmpType { get; }
        public string FirstName { get; set; }
        public string MiddleInitial { get; set; }
        public string LastName { get; set; }
        public string MaritalStatus { get; set; }
        public string Department { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
        public string Benefits { get; set; }

        /// <summary>
        /// Keyed by course ID with the default string comparer, which makes ShowCourses list
        /// courses in sorted ID order rather than the order they were added.
        /// </summary>
        private SortedDictionary<string, Course> CourseList = new SortedDictionary<string, Course>();
        /// <summary>
        /// Each [year row, season] cell sums grade times credit hours. Dividing it by the same cell
        /// of semesterCredits gives that semester's credit-weighted GPA.
        /// </summary>
        private double[,] semesterSumGPA = new double[10, 2];
        private double[,] semesterCredits = new double[10, 2];
        protected double minGPA = 0, maxCredits = 0;

        protected Employee(string empID, string empType, string firstName, string middleInitial, string lastName, string maritalStatus, string department, string title, string date, string benefits)
        {
            this.EmpID = empID;
            this.EmpType = empType;
            this.FirstName = firstName;
            this.MiddleInitial = middleInitial;
            this.LastName = lastName;
            this.MaritalStatus = maritalStatus;
            this.Department = department;
            this.Title = title;
            this.Date = date;
            this.Benefits = benefits;
        }

        protected void Update(string firstName, string middleInitial, string lastName, string maritalStatus, string department, string title, string date, string benefits)
        {
            this.FirstName = firstName;
            this.MiddleInitial = middleInitial;
            this.LastName = lastName;
            this.MaritalStatus = maritalStatus;
            this.Department = department;
            this.Title = title;
            this.Date = date;
            this.Benefits = benefits;
        }

        public override string ToString()
        {
            return "Employee " + this.EmpID + ": " + this.FirstName + " " + this.MiddleInitial + " " + this.LastName;
        }

        public void AddCourse(string id, string description, double grade, string date, double creditHours, int year, int season)
        {
            // A year before 2010 or after 2019, or a season other than 0 or 1, has no semester
            // row, so it throws before the course is added.
            if (year < EDUCATION_START_YEAR || year >= EDUCATION_START_YEAR + semesterCredits.GetLength(0) || season < 0 || season >= semesterCredits.GetLength(1))
                throw new IndexOutOfRangeException("The year must be from 2010 to 2019 and the season 0 or 1.");
            // A duplicate ID makes Add throw ArgumentException before either grid changes, which
            // keeps the totals in step with the stored courses.
            CourseList.Add(id, new Course(id, description, grade, date, creditHours, year, season));
            // Year 2013 maps to row 3.
            year -= EDUCATION_START_YEAR;
            // Both cells change together so their ratio stays a weighted mean. For example, 3
            // credits at 4.0 and 2 credits at 3.0 give 18 / 5 = 3.6.
            semesterCredits[year, season] += creditHours;
            semesterSumGPA[year, season] += grade * creditHours;
        }

        public string ShowCourses()
        {
            string coursesTaken = "";
            // An employee with no courses gets an empty string.
            foreach (KeyValuePair<string, Course> course in CourseList)
            {
                coursesTaken += course.Value.ToString();
            }
            return coursesTaken;
        }

        public string ReimbursedCredits()
        {
            double credits = 0;
            int semesters = 0;
            for (int i = 0; i < semesterSumGPA.GetLength(0); i++)
            {
                for (int j = 0; j < semesterSumGPA.GetLength(1); j++)
                {
                    // Cells with no credits are skipped, which also avoids dividing by zero.
                    if (semesterCredits[i, j] > 0)
                    {
                        if (semesterSumGPA[i, j] / semesterCredits[i, j] >= this.minGPA)
                        {
                            // Caps each semester at maxCredits. With maxCredits 6, a 9-credit
                            // semester adds 6 and a 4-credit semester adds 4.
                            if (semesterCredits[i, j] < this.maxCredits)
                                credits += semesterCredits[i, j];
                            else
                                credits += this.maxCredits;
                        }
                        // Counted whether or not the GPA minimum was met, so the total includes
                        // every semester with courses, not just the reimbursed ones.
                        semesters++;
                    }
                }
            }
            return "Reimbursed for a total of " + credits + " credits over " + semesters + " semesters.\n" +
                "(For a minimum semester GPA of " + this.minGPA + ", up to " + this.maxCredits + " credits are reimbursed.)";
        }
    }
}
