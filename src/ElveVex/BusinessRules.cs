/*
 * Keeps employees in an in-memory list with indexed access and linear searches by ID or last name.
 * Each search returns the first match in insertion order, or null when nothing matches.
 */
using System.Collections.Generic;

namespace ElveVex
{
	public sealed class BusinessRules
	{
		public Employee this[int i]
		{
			get
			{
				return this.employeeList[i];
			}
			set
			{
				this.employeeList[i] = value;
			}
		}

		public void Add(Employee e)
		{
			this.employeeList.Add(e);
		}

		public int Count()
		{
			return this.employeeList.Count;
		}

		public void Clear()
		{
			this.employeeList.Clear();
		}

		public Employee SearchByID(string id)
		{
			foreach(Employee employee in this.employeeList)
			{
				// String == compares ordinally, so the ID must match exactly, including case.
				if (employee.EmpID == id)
					return employee;
			}
			return null;
		}

		public Employee SearchByLastName(string name)
		{
			foreach (Employee employee in this.employeeList)
			{
				if (employee.LastName == name)
					return employee;
			}
			return null;
		}

		private List<Employee> employeeList = new List<Employee>();
	}
}
