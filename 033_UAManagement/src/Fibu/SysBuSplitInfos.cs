/*
 * Result of SysBuSplit.GetByHeftId: either the array of lines in Result or an Error, with the
 * other left null.
 */
namespace UAManagement.Fibu
{
	public class SysBuSplitInfos : IManageInfo
	{
		SysBuSplitInfo [] _SysBuSplitInfos;
		public SysBuSplitInfo [] Result
		{
			get
			{
				return _SysBuSplitInfos;
			}
			set
			{
				_SysBuSplitInfos = value;
			}
		}


		#region IManageInfo Member
		public CManageError Error{get;set;}
		#endregion
	}
}
