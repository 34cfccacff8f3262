using UnityEngine;


/// <summary>
/// Guide shown when there are no trades; texts are set once in Start, not on each activation.
/// </summary>
public class PlayerTradeListEmptyUI : MonoBehaviour
{
	[SerializeField]
	private UILabel	label_Guide   = null;
	[SerializeField]
	private UILabel	label_Action  = null;
	[SerializeField]
	private UILabel	label_Shop    = null;

	private void	Start()
	{
		UIUtil.SetLabel(label_Guide,  925254);	// 이런 선수들이 대량으로 생겼어요!\n트레이드를 진행할 수 있어요
		UIUtil.SetLabel(label_Action, 925256);	// 선수를 선택하지 않은 경우\nAUTO 버튼을 눌러주세요
		UIUtil.SetLabel(label_Shop,   925257);	// 트레이드 완료 후 새로운 선수가\n{0}개에 사용된 선수들을 대체해요
	}
}
