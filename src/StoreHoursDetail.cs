using System;

namespace WeborderBaseNew
{
    /// <summary>
    /// One day's opening hours of a store, read from the stores web service's JSON.
    /// </summary>
    public class StoreHoursDetail
    {
        public DayOfWeek DayOfWeek {get;set;}
        public string OpenTimeDisplay {get;set;}
        public string CloseTimeDisplay {get;set;}
    }
}
