/*
 * Base for UI items that raise PropertyChanged. SetField assigns a backing field and notifies for
 * the calling property, but only when the type's default equality comparer sees a different value.
 * It returns whether the field changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VelvaTra.Tank.Domain;

namespace VelvaTra.Tank.Ui.Shared.DomainItems
{
	public abstract class BaseDmi : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(field, value)) return false;
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}
	}
}
