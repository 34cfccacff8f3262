using UnityEngine;

namespace Unit
{
	/// <summary>
	/// Picks an integer between minValue and maxValue with an NGUI slider, and offers max, middle
	/// and min quick buttons.
	/// </summary>
	public class SliderSelectUI : MonoBehaviour
	{
		[SerializeField] UISlider			slider_Value	= null;
		[SerializeField] UILabel			label_Value		= null;
		[SerializeField] UIButton			button_Max		= null;
		[SerializeField] UIButton			button_Middle	= null;
		[SerializeField] UIButton			button_Min		= null;

		public	dgOnSlicerFinish			onFinish;

		// get  , set , _set -----------------------------------------------

		public int							maxValue					{ get; private set; }
		public int							minValue					{ get; private set; }
		public int							gapValue					{ get { return maxValue - minValue; } }

		// public function ------------------------------------------------

		public void Initialize()
		{
			if (null != slider_Value)
			{
				//슬라이더 이벤트를 변경시킨다.
				slider_Value.onChange.Clear();
				EventDelegate.Add(slider_Value.onChange, MoveSliderApplyLabel);
				slider_Value.onDragFinished = OnCurrValue;
			}
		}

		/// <summary>
		///　max, min을 조정해서 쓰고 싶을 때.
		/// </summary>
		public bool Setting(int max, int min, int value)
		{
			// When max equals min the rate is 1, so the slider sits at its end and the controls
			// are turned off.
			float rate = (max != min) ? (float)(value - min) / (max - min) : 1.0f;

			return Setting(max, min, rate);
		}

		/// <summary>
		/// The rate is a 0..1 slider position and is not clamped here. Swapped bounds are
		/// reordered, and the return value says whether the controls were enabled.
		/// </summary>
		public bool Setting(int max, int min, float rate)
		{
			maxValue		= max;
			minValue		= min;

			/// 사실 바꾸면 안된다!.
			/// 외부에서 변경하는건 잘 못 됐다.
			if (maxValue < minValue)
			{
				int temp = maxValue;

				maxValue = minValue;
				minValue = temp;
			}

			/// 일단, minValue와 MaxValue가 같다면, 슬라이더를 조작 할 필요가 없다.
			bool isEnable = (maxValue != minValue);

			/// 실제 SteightSlot 갯수는 11칸
			/// 10칸부터 갭에 맞춘다.
			SetSliderSteps(gapValue);

			ApplySlider(rate);

			SetEnableUI(isEnable);

			return isEnable;
		}

		/// <summary>
		/// 셋팅에 따라 슬라이더, 버튼의 비활성 등
		/// </summary>
		void SetEnableUI(bool value)
		{
			BoxCollider	sliderValueBoxCollider	= slider_Value.GetComponent<BoxCollider>();
			if (null != sliderValueBoxCollider)
				sliderValueBoxCollider.enabled = value;

			BoxCollider	valueSliderBoxCollider = slider_Value.GetComponent<BoxCollider>();
			if (null != valueSliderBoxCollider)
				valueSliderBoxCollider.enabled = value;

			UIUtil.SetEnable(button_Max, value);
			UIUtil.SetEnable(button_Middle, value);
			UIUtil.SetEnable(button_Min, value);

			//갭 처리. 최대, 최소만 있을 경우 중앙은 닫는다.
			if (1 == gapValue)
				UIUtil.SetEnable(button_Middle, false);
		}


		/// <summary>
		/// 프로그래스 바를 등분화.
		/// </summary>
		/// <param name="gap">등분화되는 갯수.</param>
		void SetSliderSteps(int gap)
		{
			//슬라이더 조절 step (값의 차이값+1)
			slider_Value.numberOfSteps = gap + 1;

			// 10 이상일 경우는 일정하게 10으로 표현하지 말고, 그냥 무제한으로 처리한다.
			if (10 <= gap)
				slider_Value.numberOfSteps = 0;
		}

		/// <summary>
		/// 슬라이더 값으로 갱신.
		/// </summary>
		public void ApplySlider(float sliderValue)
		{
			slider_Value.value = sliderValue;

			MoveSliderApplyLabel();
		}

		/// <summary>
		/// 슬라이더의 값 계산.
		/// </summary>
		int CalculateValue(float sliderValue)
		{
			/// 슬라이더 갯수만큼 잘라서 계산을 하기 때문에 문제 생김.
			if (gapValue == 1 && (0.0f < sliderValue && sliderValue < 1.0f))
				sliderValue += 0.5f;
			// With min 3, a gap of 4 and the slider at 0.6 the value is 5.4, which truncates to 5.
			// With a gap of 1, any position between the ends is nudged by +0.5 so the midpoint
			// reaches the top value.
			float value = gapValue * sliderValue + minValue;

			return (int)value;
		}

		/// <summary>
		/// 슬라이더 드래그 중 체시
		/// </summary>
		public void MoveSliderApplyLabel()
		{
			UIUtil.SetLabel(label_Value, CalculateValue(slider_Value.value));
		}

		/// <summary>
		/// 맥스 버튼
		/// </summary>
		public void OnClickMaxButton()
		{
			ApplySlider(1.0f);
		}

		/// <summary>
		/// 중앙 버튼
		/// </summary>
		public void OnClickMiddleButton()
		{
			ApplySlider(0.5f);
		}

		/// <summary>
		/// 최소 버튼
		/// </summary>
		public void OnClickMinButton()
		{
			ApplySlider(0.0f);
		}

		public void OnCurrValue()
		{
			if(onFinish != null)
			{
				onFinish(CalculateValue(slider_Value.value));
			}
		}

		public int CurrValue()
		{
			return CalculateValue(slider_Value.value);
		}

		public int CurrValue(float sliderValue)
		{
			return CalculateValue(sliderValue);
		}

		public float GetCurrSliderValue()
		{
			return slider_Value.value;
		}

		/// <summary>
		/// Receives the chosen integer value, not a step index.
		/// </summary>
		public delegate void dgOnSlicerFinish(int index);
	}
}
