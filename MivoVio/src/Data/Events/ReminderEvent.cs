using System;

namespace MivoVio.Data.Events
{
    public class ReminderEvent
    {
        public string EventGUID
        { get; set; }
        public string Name
        { get; set; }
        public string Message
        { get; set; }
        public bool Enabled
        { get; set; }
        /// <summary>
        /// Maximum number events that can be created per hour. Defaults to 10.
        /// </summary>
        public int MaxOccurencesPerHour
        { get; set; }

        /// <summary>
        /// Used to keep track of the first iteration that saved a new reminder.
        /// 
        /// This is used in conjuction with the MaxOccurencesPerHour, to know when to start counting a new hour 
        /// </summary>
        private DateTime FirstIterationThisHourUTC
        { get; set; }
        /// <summary>
        /// Used to keep track of how many reminders we've added this hour.
        /// This will be reset every time we reach a new hour
        /// </summary>
        private int NumOccurencesThisHour
        { get; set; }


        public ReminderEvent()
        {
            EventGUID = Guid.NewGuid().ToString("N");
            Name = String.Empty;
            Message = String.Empty;
            Enabled = false;
            MaxOccurencesPerHour = 10;
            FirstIterationThisHourUTC = DateTime.MinValue;
            NumOccurencesThisHour = 0;
        }


        /// <summary>
        /// Creates at most MaxOccurencesPerHour reminders per window; the window opens at the first
        /// call and lasts one hour from then, not a clock hour.
        /// </summary>
        public void FireEvent()
        {
            //we want to make sure we're properly create a notification according to the maximum ammount
            //since this is set only from one instance (this one), we don't need thread locking here
            if (FirstIterationThisHourUTC == DateTime.MinValue || FirstIterationThisHourUTC == DateTime.MaxValue)
            {
                this.FirstIterationThisHourUTC = DateTime.UtcNow;
            }
            // Once an hour has passed since the window start, a new window starts now and the
            // count resets; e.g. with the limit 10, the 11th call within the hour is dropped
            // silently.
            if (this.FirstIterationThisHourUTC.AddHours(1) <= DateTime.UtcNow)
            {
                //reset our counter for the first iteration this hour
                this.FirstIterationThisHourUTC = DateTime.UtcNow;
                //reset the counter for number of reminders created this hour
                this.NumOccurencesThisHour = 0;
            }

            if (this.NumOccurencesThisHour < this.MaxOccurencesPerHour)
            {
                //add the reminder
                DataHandlers.InternalReminderHandler.SaveReminder(new Reminder()
                {
                    Subject = this.Name,
                    BodyText = this.Message,
                    OwnerProfileName = "MivoVio",
                    TimeOccurredUTC = DateTime.UtcNow,
                    SnoozeTimeUTC = DateTime.MinValue,
                    ReminderType = MivoVio.Data.Reminder.AlertType.Internal
                }, true);
                // Counted only when a reminder was saved, so dropped calls never extend or consume
                // the window.
                this.NumOccurencesThisHour++;
            }
        }
    }
}
