/*
 * Forwards each received server packet, for the three protocol families (base, AX and CX), to the
 * matching handler on the shared DataGlobalProtocol singleton, so callers never touch that
 * instance directly.
 */
using System.Net.Sockets;
using UnityEngine;
using Manage;

/// <summary>
/// 네트웍을 전역적으로 처리하기에 정리한 모듈
/// </summary>
public static class GlobalProtocol
{

    #region 서버에서 받은 데이터 처리

    public static void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
    {
        Singleton<DataGlobalProtocol>.Inst.OnRecvMessage(type, reader);
    }

    public static void OnRecvMessageAx(PROTOCOL_TYPE_AX type, PacketRead reader)
    {
        Singleton<DataGlobalProtocol>.Inst.OnRecvMessageAx(type, reader);
    }

    public static void OnRecvMessageCX(PROTOCOL_TYPE_CX type, PacketRead reader)
    {
        Singleton<DataGlobalProtocol>.Inst.OnRecvMessageCx(type, reader);
    }
    #endregion
}
