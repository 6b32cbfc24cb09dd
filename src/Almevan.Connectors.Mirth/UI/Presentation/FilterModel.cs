/*
 * Presents a Filter's rules as a bindable list of RuleModel and keeps the Filter's own Rules list
 * in step when rows are added or removed. The list is built on first access of Rules. A null
 * filter is replaced by a new Filter.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class FilterModel : INotifyPropertyChanged
	{
		private Filter _filter;

		private CxBindingList<RuleModel> _rules;

		public event PropertyChangedEventHandler PropertyChanged;

		public FilterModel( Filter filter )
		{
			_filter = filter == null ? new Filter() : filter;
		}

		public bool ReadOnly { get; set; }

		public CxBindingList<RuleModel> Rules
		{
			get
			{
				if ( _rules == null )
				{
					_rules = new CxBindingList<RuleModel>();
					if ( _filter.Rules != null )
					{
						foreach ( var rule in _filter.Rules )
						{
							var ruleModel = RuleModel.CreateInstanceForRule( rule );
							// ReadOnly is copied when the list is built, so changing it after
							// Rules was first read does not reach existing rows.
							ruleModel.ReadOnly = ReadOnly;
							_rules.Add( ruleModel );
						}
					}
					// Subscribing after the initial fill keeps those rows from being added to
					// _filter.Rules a second time.
					_rules.ListChanging += Rules_ListChanging;
				}
				return _rules;
			}
		}

		private void Rules_ListChanging( object sender, ListChangingEventArgs e )
		{
			try
			{
				if ( e.Type == ListChangingType.ItemsAdded )
				{
					if ( _filter.Rules == null )
						_filter.Rules = new List<Rule>();

					foreach ( var item in e.ChangingItems.OfType<RuleModel>() )
					{
						_filter.Rules.Add( item.GetObjectFromModel() );
					}
				}
				else if ( e.Type == ListChangingType.ItemsRemoved )
				{
					foreach ( var item in e.ChangingItems.OfType<RuleModel>() )
					{
						_filter.Rules.Remove( item.GetObjectFromModel() );
					}
				}
			}
			catch ( Exception exception )
			{
				// Failures while mirroring are logged and not rethrown.
				ErrorUtil.LogError( exception );
			}
		}

		protected void OnPropertyChanged( string propertyName )
		{
			if ( PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
		}
	}
}
