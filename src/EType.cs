// Enumerations
public enum EType { SALARY, SALES, HOURLY, CONTRACT };
