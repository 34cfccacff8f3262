/// <summary>
/// The rights a club rank may have. Each is one 0/1 column of ClubAuthorityTBL, in this order.
/// </summary>
public enum ClubAuthority
{
    isJoinConfirm = 0,      // 가입 승인
    IsJoinCondition,        // 가입 조건 변경
    isModifyName,           // 구단명 변경
    isModifyEmblem,         // 엠블럼 변경
    isDescription,          // 소개 변경
    isNotice,               // 공지 작성
    isModifyAuth,           // 권한 변경
    isWithdraw,             // 강제 탈퇴
    isModifyBuff,           // 버프 장착
    isUseBoard,             // 게시판 사용
    Max,
}
