/*
 * Declares read-write settings for wait bounds before and after a run, loop quantity, execution
 * percentage and parameter-value instantiation.
 */
namespace Almevan.Test.BusinessObject
{
	public interface IConfigurationDetail
	{
		#region Properties

		int MinWaitBeforeStart { get; set; }
		int MaxWaitBeforeStart { get; set; } 
		int MinWaitAfterEnd { get; set; } 
		int MaxWaitAfterEnd { get; set; } 
		/// <summary>
		/// Held as text, unlike the numeric settings.
		/// </summary>
		string LoopQuantity { get; set; } 
		int PercentToExecute { get; set; } 
		bool InstanciateGeneratedParameterValuesNow { get; set; } 

		#endregion Properties
	}
}
