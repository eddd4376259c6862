/*
 * Defines three employee kinds that extend Employee: Hourly and Salary derive from it directly and
 * Sales derives from Salary. Each public constructor passes a fixed type label ("Hourly", "Salary"
 * or "Sales") to the base constructor and then sets pay fields plus the inherited minGPA and
 * maxCredits values. Each Update overload first runs the parent's Update with the shared fields
 * and then assigns its own pay fields, so Sales updates pass through Salary and then Employee. All
 * three are marked Serializable.
 */
using System;

namespace ElveVex
{
    /// <summary>
    /// Inherits from Employee
    /// </summary>
    [Serializable()]
    public sealed class Hourly : Employee
    {
        public double HourlyRate { get; set; }
        public double HoursWorked { get; set; }

        /// <summary>
        /// The base constructor receives the literal "Hourly" as the type label, so callers cannot
        /// set it.
        /// </summary>
        public Hourly(string empID, string firstName, string middleInitial, string lastName, string maritalStatus, string department,
            string title, string date, string benefits, double hourlyRate, double hoursWorked) : base(empID, "Hourly", firstName, middleInitial,
                lastName, maritalStatus, department, title, date, benefits)
        {
            HourlyRate = hourlyRate;
            HoursWorked = hoursWorked;
            // These values differ by subtype: Hourly uses 3.33 and 3, Salary uses 3 and 6, and
            // Sales uses 2 and 5.
            minGPA = 3.33;
            maxCredits = 3;
        }

        public void Update(string firstName, string middleInitial,
            string lastName, string maritalStatus, string department, string title, string date, string benefits, double hourlyRate, double hoursWorked)
        {
            // Eight arguments resolve to the inherited Employee overload, so the common fields are
            // set before the pay fields.
            Update(firstName, middleInitial, lastName, maritalStatus, department, title, date, benefits);
            HourlyRate = hourlyRate;
            HoursWorked = hoursWorked;
        }
    }


    /// <summary>
    /// Inherits from Employee.
    /// Is the base for Sales.
    /// </summary>
    [Serializable()]
    public class Salary : Employee
    {
        public double MonthlySalary { get; set; }

        public Salary(string empID, string firstName, string middleInitial, string lastName, string maritalStatus, string department,
            string title, string date, string benefits, double monthlySalary) : base(empID, "Salary", firstName, middleInitial,
                lastName, maritalStatus, department, title, date, benefits)
        {
            MonthlySalary = monthlySalary;
            minGPA = 3;
            maxCredits = 6;
        }

        /// <summary>
        /// Constructor for Sales
        /// </summary>
        protected Salary(string empID, string empType, string firstName, string middleInitial, string lastName, string maritalStatus, string department,
            string title, string date, string benefits, double monthlySalary) : base(empID, empType, firstName, middleInitial,
                lastName, maritalStatus, department, title, date, benefits)
        {
            // Unlike the public constructor, this one leaves minGPA and maxCredits unset, so a
            // Sales object never picks up the Salary values of 3 and 6.
            MonthlySalary = monthlySalary;
        }

        public void Update(string firstName, string middleInitial,
            string lastName, string maritalStatus, string department, string title, string date, string benefits, double monthlySalary)
        {
            Update(firstName, middleInitial, lastName, maritalStatus, department, title, date, benefits);
            MonthlySalary = monthlySalary;
        }
    }

    /// <summary>
    /// Inherits from Salary
    /// </summary>
    [Serializable()]
    public sealed class Sales : Salary
    {
        public double Commission { get; set; }
        public double GrossSales { get; set; }

        public Sales(string empID,  string firstName, string middleInitial, string lastName, string maritalStatus, string department,
            string title, string date, string benefits, double monthlySalary, double commission, double grossSales) : base(empID, "Sales", firstName, middleInitial,
                lastName, maritalStatus, department, title, date, benefits, monthlySalary)
        {
            Commission = commission;
            GrossSales = grossSales;
            // These must be set here because the protected Salary constructor skips them.
            minGPA = 2;
            maxCredits = 5;
        }

        public void Update(string firstName, string middleInitial,
            string lastName, string maritalStatus, string department, string title, string date, string benefits, double monthlySalary,
            double commission, double grossSales)
        {
            // The nine-argument call goes to Salary.Update, which sets the common fields through
            // Employee and then MonthlySalary.
            Update(firstName, middleInitial, lastName, maritalStatus, department, title, date, benefits, monthlySalary);
            Commission = commission;
            GrossSales = grossSales;
        }
    }
}
