// Stand-in for CSLA's Csla namespace: the base classes, DataPortal and SmartDate that
// RALRITIX.CoreLib calls, written from its callers. Not CSLA itself.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Csla.Validation;

namespace Csla
{
    /// <summary>Read-only business object.</summary>
    [Serializable]
    public abstract class ReadOnlyBase<T> where T : ReadOnlyBase<T>
    {
        protected abstract object GetIdValue();
    }

    /// <summary>Read-only list: Add is refused while IsReadOnly.</summary>
    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : BindingList<C> where T : ReadOnlyListBase<T, C>
    {
        public bool IsReadOnly { get; protected set; } = true;

        protected override void InsertItem(int index, C item)
        {
            if (IsReadOnly)
                throw new NotSupportedException("The list is read only.");
            base.InsertItem(index, item);
        }
    }

    /// <summary>Editable business object.</summary>
    [Serializable]
    public abstract class BusinessBase<T> : Core.BusinessBase where T : BusinessBase<T>
    {
    }

    /// <summary>Editable list of child objects; a removed child goes to DeletedList, dirty, to be deleted on save.</summary>
    [Serializable]
    public abstract class BusinessListBase<T, C> : BindingList<C> where T : BusinessListBase<T, C> where C : Core.BusinessBase
    {
        protected List<C> DeletedList { get; } = new List<C>();

        protected override void RemoveItem(int index)
        {
            C child = this[index];
            base.RemoveItem(index);
            child.MarkDeleted();
            DeletedList.Add(child);
        }
    }

    /// <summary>Command object run by <see cref="DataPortal.Execute{T}"/>.</summary>
    [Serializable]
    public abstract class CommandBase
    {
        protected internal virtual void DataPortal_Execute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RunLocalAttribute : Attribute
    {
    }

    /// <summary>
    /// Makes business objects and calls their non-public DataPortal_XYZ methods.
    /// </summary>
    public static class DataPortal
    {
        public static T Fetch<T>(object criteria)
        {
            T obj = Call<T>(typeof(T), "DataPortal_Fetch", criteria);
            (obj as Core.BusinessBase)?.MarkOld();
            return obj;
        }

        public static T Create<T>()
        {
            T obj = Call<T>(typeof(T), "DataPortal_Create");
            (obj as Core.BusinessBase)?.MarkNew();
            return obj;
        }

        public static T Create<T>(object criteria)
        {
            T obj = Call<T>(typeof(T), "DataPortal_Create", criteria);
            (obj as Core.BusinessBase)?.MarkNew();
            return obj;
        }

        public static void Delete(object criteria)
        {
            Call<object>(criteria.GetType().DeclaringType, "DataPortal_Delete", criteria);
        }

        public static T Execute<T>(T command) where T : CommandBase
        {
            // The command runs in place, and the same instance is returned.
            command.DataPortal_Execute();
            return command;
        }

        private static T Call<T>(Type type, string method, params object[] args)
        {
            object obj = Activator.CreateInstance(type, true);
            // A missing DataPortal_XYZ method is silently skipped here, and the bare object is
            // returned, whereas CSLA throws when the method is not implemented.
            type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    Array.ConvertAll(args, a => a.GetType()), null)
                ?.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, args, null);
            return (T)obj;
        }
    }

    /// <summary>A date that may be empty; empty reads as the smallest or the largest date.</summary>
    [Serializable]
    public struct SmartDate
    {
        /// <summary>
        /// Text always uses this fixed format, while CSLA's SmartDate defaults to the short date
        /// format "d" and allows another to be set.
        /// </summary>
        private const string Format = "yyyy-MM-dd HH:mm:ss";
        private DateTime? _date;
        private readonly bool _emptyIsMin;

        public SmartDate(bool emptyIsMin)
        {
            _date = null;
            _emptyIsMin = emptyIsMin;
        }

        public SmartDate(DateTime date, bool emptyIsMin)
        {
            _date = date;
            _emptyIsMin = emptyIsMin;
        }

        public bool EmptyIsMin
        {
            get { return _emptyIsMin; }
        }

        public DateTime Date
        {
            get { return _date ?? (_emptyIsMin ? DateTime.MinValue : DateTime.MaxValue); }
        }

        public string Text
        {
            get { return _date.HasValue ? _date.Value.ToString(Format) : string.Empty; }
            // Only DateTime.Parse is tried here, without CSLA's shortcut texts such as "+", "-"
            // and ".".
            set { _date = string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.Parse(value); }
        }

        public object DBValue
        {
            get { return _date.HasValue ? (object)_date.Value : DBNull.Value; }
        }

        public bool Equals(string text)
        {
            return Text == text;
        }
    }
}

namespace Csla.Core
{
    /// <summary>State, rules and DataPortal methods of an editable object.</summary>
    [Serializable]
    public abstract class BusinessBase
    {
        private bool _isNew = true;
        private bool _isDirty = true;

        protected BusinessBase()
        {
            ValidationRules = new ValidationRules(this);
            Initialize();
            AddBusinessRules();
        }

        protected ValidationRules ValidationRules { get; }

        protected bool DisableIEditableObject { get; set; }

        public bool IsNew
        {
            get { return _isNew; }
        }

        public virtual bool IsDirty
        {
            get { return _isDirty; }
        }

        public virtual bool IsValid
        {
            get { return ValidationRules.IsValid; }
        }

        protected abstract object GetIdValue();

        protected virtual void Initialize()
        {
        }

        protected virtual void AddBusinessRules()
        {
        }

        protected void MarkAsChild()
        {
            // a child is saved through its parent's calls; nothing here tells it apart
        }

        protected internal void MarkOld()
        {
            _isNew = false;
            _isDirty = false;
        }

        protected internal void MarkNew()
        {
            _isNew = true;
            _isDirty = true;
        }

        /// <summary>
        /// Only the dirty flag is set, and no IsDeleted state is kept, unlike CSLA.
        /// </summary>
        internal void MarkDeleted()
        {
            _isDirty = true;
        }

        /// <summary>
        /// No PropertyChanged event is raised here, unlike CSLA, which notifies bound controls.
        /// </summary>
        protected void PropertyHasChanged(string propertyName)
        {
            ValidationRules.CheckRules(propertyName);
            _isDirty = true;
        }

        protected virtual void DataPortal_Create()
        {
        }

        protected virtual void DataPortal_Insert()
        {
        }

        protected virtual void DataPortal_Update()
        {
        }

        protected virtual void DataPortal_DeleteSelf()
        {
        }
    }
}
