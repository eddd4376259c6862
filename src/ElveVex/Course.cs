/*
 * Holds one approved course with its ID, description, grade, credit hours, approval date and
 * semester, and formats them as a text block for listing.
 */
using System;
namespace ElveVex
{
    [Serializable]
    public class Course
    {
        public string id { get; set; }
        public string description { get; set; }
        public double grade { get; set; }
        public string date { get; set; }
        public double creditHours { get; set; }
        public int year { get; set; }
        public int season { get; set; } // Spring (0), Fall (1)

        public Course(string id, string description, double grade, string date, double creditHours, int year, int season)
        {
            this.id = id;
            this.description = description;
            this.grade = grade;
            this.date = date;
            this.creditHours = creditHours;
            this.year = year;
            this.season = season;
        }

        public override string ToString()
        {
            // Season 0 prints Spring and any other value prints Fall, so season 1 with year 2014
            // gives "Semester: Fall 2014". Each block ends with two newlines, which separates
            // entries when they are concatenated.
            return "Course ID: " + this.id + ", Description: " + this.description +
                "\nCredit Hours: " + this.creditHours + ", Grade: " + this.grade +
                ", Semester: " + (this.season==0 ? "Spring " : "Fall ") + this.year +
                "\nDate Approved: " + this.date + "\n\n";
        }
    }
}
