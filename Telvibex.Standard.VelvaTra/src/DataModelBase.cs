/*
 * Gives data models shared change notification and a list of validation messages. A subclass
 * overrides Validation and calls the base first so the list is cleared. It then reports each rule
 * through CreateValidationInfo, which records a message only when the rule fails and the same text
 * is not already in the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Telvibex.Datamodel.Common;

namespace Telvibex.Standard.VelvaTra
{
    [DataContract]
    public abstract class DataModelBase : ObjBase, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This property and GetValidationInfos both return the same live list, which the next
        /// Validation call clears.
        /// </summary>
        public List<string> ValidationInfos => _validationInfos;

        public List<string> GetValidationInfos()
        {
            return _validationInfos;
        }

        public void NotifyPropertyChanged<TResult>(Expression<Func<DataModelBase, TResult>> property)
        {
            // The cast throws unless the lambda body is a plain member access such as m =>
            // AnzahlRitzel. Only the member's name is used, so the lambda parameter itself is
            // ignored.
            var memberExpression = (MemberExpression)property.Body;
            var memberName = memberExpression.Member.Name;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(memberName));
        }

        public void NotifyPropertyChanged(object sender, string propertyName)
        {
            PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs(propertyName));
        }

        public virtual List<string> Validation()
        {
            _validationInfos.Clear();
            return _validationInfos;
        }

        protected void CreateValidationInfo(bool valid, string info)
        {
            if (!valid && _validationInfos.All(m => m != info)) _validationInfos.Add(info);
        }

        private readonly List<string> _validationInfos = new();
    }
}
