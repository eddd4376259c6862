/*
 * Adds a wage and an agency to the shared employee fields for contract workers. The constructor
 * fixes the type to "Contract", and Update reuses the base update for the common fields before
 * setting the two contract-only ones.
 */
namespace ElveVex
{
    [System.Serializable]
    public sealed class Contract: Employee
    {
        public double ContractWage { get; set; }
        public string Agency { get; set; }

        public Contract(string empID, string firstName, string middleInitial, string lastName, string maritalStatus, string department, string title, string date, string benefits, double contractWage, string agency): base(empID, "Contract", firstName, middleInitial, lastName, maritalStatus, department, title, date, benefits)
        {
            this.ContractWage = contractWage;
            this.Agency = agency;
        }

        public void Update(string firstName, string middleInitial, string lastName, string maritalStatus, string department, string title, string date, string benefits, double contractWage, string agency)
        {
            // Calls the protected base overload for the eight shared fields, so EmpID and EmpType
            // keep their constructed values.
            this.Update(firstName, middleInitial, lastName, maritalStatus, department, title, date, benefits);
            this.ContractWage = contractWage;
            this.Agency = agency;
        }
    }
}
