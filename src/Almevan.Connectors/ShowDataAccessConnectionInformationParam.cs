/*
 * Parameters for showing a data access connection's information: the calling form, passed to
 * BaseParam, the connection, and an editor implementing IDataAccessConnectionEditor. The
 * parameterless constructor leaves all three null.
 */
namespace Almevan.Connectors
{
	using System.Windows.Forms;

	public class ShowDataAccessConnectionInformationParam : BaseParam
	{
		public ShowDataAccessConnectionInformationParam()
		{
		}

		public ShowDataAccessConnectionInformationParam(Form callerForm, BaseDataAccessConnection dataAccessConnection, IDataAccessConnectionEditor dataAccessConnectionEditor) : base(callerForm)
		{
			DataAccessConnection = dataAccessConnection;
			DataAccessConnectionEditor = dataAccessConnectionEditor;
		}
        
		public BaseDataAccessConnection DataAccessConnection { get; set; }

		public IDataAccessConnectionEditor DataAccessConnectionEditor { get; set; }
	}
}
