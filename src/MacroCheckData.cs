using System;
using System.Collections.Generic;
using UnityEngine;

public class MacroCheckData
{
    /// <summary>
    /// 유저가 선택한 값들 [ 0000 ]
    /// </summary>
    public string[] userSelNo = new string[4];

    /// <summary>
    /// 비교해야할 선택한 값들 [ 0000 ]
    /// </summary>
    public string[] checkSelNo = new string[4];

    /// <summary>
    /// 화면에 표시해줄 픽 번호 값들 [ 32, 12, 1, 44 ] 
    /// </summary>
    public List<int> listSelectNo = new List<int>();

    /// <summary>
    /// 화면에 표시해줄 숫자 [ 32, 12, 1, 44 ] 
    /// </summary>
    public List<string> listSelectName = new List<string>();

    /// <summary>
    /// 비교해야할 Name 리스트
    /// </summary>
    public List<string> listMacroNo = new List<string>();

    /// <summary>
    /// 이전 선택한 번호.
    /// </summary>
    private List<int> listPrevNo = new List<int>();

    /// <summary>
    /// 이전 선택한 Name 리스트
    /// </summary>
    private List<string> listPrevName = new List<string>();

    /// <summary>
    /// 0부터 9까지 숫자.
    /// </summary>
    readonly int[] padInt = {0,1,2,3,4,5,6,7,8,9};

    /// <summary>
    /// 0부터 9까지 숫자 -> string 값.
    /// </summary>
    readonly string[] padString = {"0","1","2","3","4","5","6","7","8","9"};

    /// <summary>
    /// 실제 활성화 해준다.
    /// </summary>
    public void Apply()
    {
        // 랜덤하게 번호를 섞는다.
        SetRandomPadNo();
        // 비교해줄 번호 할당.
        SetMacroCheckNo();
    }

    /// <summary>
    /// 데이터를 초기화 시킨다.
    /// </summary>
    public void Reset()
    {
        // Only the typed digits are cleared; the dealt code and pad order stay until the next
        // Apply.
        for (int i = 0; i < userSelNo.Length; i++)
            userSelNo[i] = null;
    }

    /// <summary>
    /// 유저가 선택한 번호.
    /// </summary>
    /// <param name="index"> 적용 위치. </param>
    /// <param name="userSelNo"> 선택한 번호</param>
    public void SetUserSelNo(int index, string userSelNo)
    {
        // Index 4 passes this guard, and the array holds only slots 0 to 3.
        if (4 < index) return;
        this.userSelNo[index] = userSelNo;
    }

    /// <summary>
    /// 비교해줄 번호와 선택한 번호가 같은지 비교한다.
    /// </summary>
    public bool IsEqualSelNo()
    {
        // Compares against listMacroNo, whose four entries are distinct digits dealt by
        // SetMacroCheckNo.
        for (int i = 0; i < userSelNo.Length; i++)
            if (!String.Equals(listMacroNo[i], userSelNo[i], StringComparison.CurrentCultureIgnoreCase))
                return false;

        return true;
    }

    /// <summary>
    /// 이전 정보 저장.
    /// </summary>
    private void SetPadInfo()
    {
        listPrevName.Clear();
        listPrevNo.Clear();
        // Refills the pool with the ten digits in order; both shuffles draw from this pool.
        for (int i = 0; i < padString.Length; i++)
        {
            listPrevName.Add(padString[i]);
            listPrevNo.Add(padInt[i]);
        }
    }

    /// <summary>
    /// 랜덤번호 셋팅.
    /// </summary>
    private void SetRandomPadNo()
    {
        SetPadInfo();
        listSelectName.Clear();
        listSelectNo.Clear();

        for (int i = 0; i < padString.Length; i++)
        {
            // Drawing without replacement yields each digit exactly once, so the pad is a
            // permutation of 0 to 9.
            int randomData = UnityEngine.Random.Range(0, listPrevName.Count);
            string data = listPrevName[randomData];
            listSelectName.Add(data);

            int num = listPrevNo[randomData];
            listSelectNo.Add(num);

            // Remove by value removes the drawn entry since every digit appears once in the pool.
            listPrevName.Remove(listPrevName[randomData]);
            listPrevNo.Remove(listPrevNo[randomData]);
        }
    }

    /// <summary>
    /// 비교해줄 번호 영역.
    /// </summary>
    private void SetMacroCheckNo()
    {
        SetPadInfo();
        listMacroNo.Clear();

        for (int i = 0; i < checkSelNo.Length; i++)
        {
            // Four draws without replacement, so the code never repeats a digit.
            int randomData = UnityEngine.Random.Range(0, listPrevName.Count);
            string data = listPrevName[randomData];
            listMacroNo.Add(data);

            checkSelNo[i] = data;

            listPrevName.Remove(listPrevName[randomData]);
        }
    }
}
