/*
 * Defines the serializable data shapes passed across the connector interfaces: caller-supplied
 * key/value inputs, result envelopes and reminders. Each result type starts as a failure, with
 * Result false, ResultCode -1 and an empty Message. Every collection or nested reminder is created
 * in the constructor, so these fields are not null unless they are later reassigned. A reminder is
 * a flat list of ReminderValuePair entries, each keyed by a ReminderAttributes member or, for
 * Other, by a free-form string.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace MivoVio.Connector
{
    #region Generic Classes

    /// <summary>
    /// General class. Generic storage class for our DLL.
    /// </summary>
    [Serializable]
    public class InputValue
    {
        /// <summary>
        /// Created in the constructor. Entries keep insertion order, and repeated keys are not
        /// rejected.
        /// </summary>
        public List<InputValuePair> InputAttributes;

        public InputValue()
        {
            InputAttributes = new List<InputValuePair>();
        }

    }

    /// <summary>
    /// General helper class.
    /// </summary>
    [Serializable]
    public class InputValuePair
    {
        public InputValuePair()
        {
        }

        public InputValuePair( string key, string val )
        {
            Key = key;
            Val = val;
        }

        public string Key;

        public string Val;


    }


    /// <summary>
    /// Availability result.
    /// </summary>
    [Serializable]
    public class IsAvailableResult
    {
        public IsAvailableResult()
        {
            IsAvailable = false;
        }

        public bool IsAvailable;
    }

    [Serializable]
    public class GenericResult
    {
        public GenericResult()
        {
            // With these defaults, an envelope the provider never fills in reads as a failure with
            // code -1.
            Message = string.Empty;
            Result = false;
            ResultCode = -1;
        }

        public string Message;
        public bool Result;
        public int ResultCode;
    }

    [Serializable]
    public class ReminderResult
    {
        public ReminderResult()
        {
            Message = string.Empty;
            Result = false;
            ResultCode = -1;
            Reminder = new ReminderValue();
        }

        public string Message;
        public bool Result;
        public int ResultCode;
        public ReminderValue Reminder;

    }


    [Serializable]
    public class IntRequestResult
    {
        public IntRequestResult()
        {
            Message = string.Empty;
            Result = false;
            ResultCode = -1;
            // RequestResult also starts at -1 until a provider sets it, so read it together with
            // Result.
            RequestResult = -1;
        }

        public string Message;
        public bool Result;
        public int ResultCode;
        public int RequestResult;
    }


    [Serializable]
    public class RemindersResult
    {
        public RemindersResult()
        {
            Message = string.Empty;
            Result = false;
            ResultCode = -1;
            Reminders = new List<ReminderValue>();
        }

        public string Message;
        public bool Result;
        public int ResultCode;
        public List<ReminderValue> Reminders;
    }

    #region Reminders

    [Serializable]
    public class ReminderValue
    {
        /// <summary>
        /// This is a list, not a dictionary: lookups by key are linear, and the same attribute may
        /// appear more than once.
        /// </summary>
        public List<ReminderValuePair> ReminderAttributes;

        public ReminderValue()
        {
            ReminderAttributes = new List<ReminderValuePair>();
        }

    }

    /// <summary>
    /// General helper class.
    /// </summary>
    [Serializable]
    public class ReminderValuePair
    {

        public enum ReminderAttributes
        {
            ReminderID,
            UserID,
            Subject,
            PhonicSubject,
            CategoryType,
            BodyText,
            SnoozeTimeUTC,
            TimeOccurredUTC,
            Other
        }

        public ReminderValuePair()
        {
        }

        /// <summary>
        /// Used for named attributes. OtherKey stays null with this constructor.
        /// </summary>
        public ReminderValuePair( ReminderAttributes key, string val )
        {
            this.Key = key;
            this.Val = val;
        }

        /// <summary>
        /// Forces Key to Other and keeps the free-form name in OtherKey. For example, ("Location",
        /// "Room 4") gives Key Other, OtherKey "Location" and Val "Room 4".
        /// </summary>
        public ReminderValuePair( string otherKey, string val )
        {
            this.Key = ReminderAttributes.Other;
            this.OtherKey = otherKey;
            this.Val = val;
        }

        public ReminderAttributes Key;

        public string OtherKey;

        public string Val;
    }

    #endregion Reminders

    #endregion Generic Classes
}
