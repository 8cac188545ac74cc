/*
 * Shared change notification for load data: SetField compares with the default equality comparer,
 * stores the value and raises PropertyChanged only on a real change, and returns whether it did so
 * that derived setters can also notify dependent properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Namespaces

namespace VelvaTra.Tank.Domain.BelastungData
{
	public abstract class BaseData : INotifyPropertyChanged
	{
		#region  Events

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion  Events

		#region  Methods

		public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value))
			{
				return false;
			}

			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}

		#endregion  Methods
	}

}
#endregion Namespaces
