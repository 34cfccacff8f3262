using System;
using UnityEngine;
using System.Collections.Generic;

using Manage;
using Net;

using Auction;
using PlayerPiece;

public class PlayerRecruitSceneProtocol : IProtocol
{
	PlayerRecruitScene	 scene { get; set;}
	PlayerRecruitSceneUI sceneUI{ get { return scene.sceneUI;}}

	NetworkManager		 netMgr		{ get { return Singleton<NetworkManager>.Inst;} }
	ScoutManager		 scoutMgr	{ get { return Singleton<ScoutManager>.Inst;} }
	PlayerPieceManager	 playerPieceMgr	{ get { return Singleton<PlayerPieceManager>.Inst;} }
	CardManager			 cardMgr 	{ get { return Singleton<CardManager>.Inst;} }
	CollectionManager	 collectionMgr { get { return Singleton<CollectionManager>.Inst;} }
  UserBase      userBase { get { return Singleton<UserBase>.Inst;} }
  AuctionManager    auctionMgr { get {return Singleton<AuctionManager>.Inst;} }
	
  PlayerRecruitLobbyScene		lobbyScene		{ get { return (PlayerRecruitSubScene.Type.Lobby==scene.sceneMgr.currentScene) ? (scene.sceneMgr.currentObject as PlayerRecruitLobbyScene):null; }}
	PlayerRecruitAuctionScene	auctionScene 	{ get { return (PlayerRecruitSubScene.Type.Auction==scene.sceneMgr.currentScene) ? (scene.sceneMgr.currentObject as PlayerRecruitAuctionScene):null; }}
	PlayerRecruitScoutScene		scoutScene		{ get { return (PlayerRecruitSubScene.Type.Scout==scene.sceneMgr.currentScene) ? (scene.sceneMgr.currentObject as PlayerRecruitScoutScene):null; }}
	PlayerRecruitPlayerPieceScene playerPieceScene { get { return (PlayerRecruitSubScene.Type.PlayerPiece==scene.sceneMgr.currentScene) ? (scene.sceneMgr.currentObject as PlayerRecruitPlayerPieceScene):null; }}

	public bool	Initialize(IScene obj)
	{
		scene = obj as PlayerRecruitScene;
		if(null == scene)
		{
			Debug.LogError("[PROTOCOL] PlayerRecruit scene object failed!");
			return false;
		}
		
		netMgr.CallBackRecv(OnRecvMessage);
		return true;
	}
	
	public void Destroy ()
	{
		scene = null; 
		netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
	}
	
	public void OnRecvMessage (PROTOCOL_TYPE type, PacketRead reader)
	{
		switch(type)
		{
      //Auction
      case PROTOCOL_TYPE.A_AUCTION_INITIAL_LIST:        OnRecv_A_AUCTION_INITIAL_LIST(reader);            break;
      case PROTOCOL_TYPE.A_AUCTION_BASEPRICE:           OnRecv_A_AUCTION_BASEPRICE(reader);               break;
      case PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE:        OnRecv_A_AUCTION_WEEKLY_PRICE(reader);            break;
      case PROTOCOL_TYPE.A_AUCTION_BUY_HISTORY:         OnRecv_A_AUCTION_BUY_HISTORY(reader);             break;
      case PROTOCOL_TYPE.A_AUCTION_BUY:                 OnRecv_A_AUCTION_BUY(reader);                     break;
      case PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT:        OnRecv_A_AUCTION_REGIST_COUNT(reader);            break;
      case PROTOCOL_TYPE.A_AUCTION_REGIST_INFO:         OnRecv_A_AUCTION_REGIST_INFO(reader);             break;
      case PROTOCOL_TYPE.A_AUCTION_REGIST:              OnRecv_A_AUCTION_REGIST(reader);                  break;
      case PROTOCOL_TYPE.A_AUCTION_REREGIST_INFO:       OnRecv_A_AUCTION_REREGIST_INFO(reader);           break;
      case PROTOCOL_TYPE.A_AUCTION_REREGIST:            OnRecv_A_AUCTION_REREGIST(reader);                break;
      case PROTOCOL_TYPE.A_AUCTION_REGIST_HISTORY:      OnRecv_A_AUCTION_REGIST_HISTORY(reader);          break;
      case PROTOCOL_TYPE.A_AUCTION_SOLD_RECV:           OnRecv_A_AUCTION_SOLD_RECV(reader);               break;
      case PROTOCOL_TYPE.A_AUCTION_FAILED_RECV:         OnRecv_A_AUCTION_SOLD_FAILED_RECV(reader);        break;
      case PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH:         OnRecv_A_AUCTION_GOODS_GRAPH(reader);             break;
	  case PROTOCOL_TYPE.A_AUCTION_EVENT_SELL_INFO:			OnRecv_A_AUCTION_EVENT_SELL_INFO(reader); 				break;
	  case PROTOCOL_TYPE.A_AUCTION_EVENT_SELL:					OnRecv_A_AUCTION_EVENT_SELL(reader); 							break;
			
			//scout
		  case PROTOCOL_TYPE.A_SCOUT_INFO: 				OnRecv_A_SCOUT_INFO(reader); 				break;
		  case PROTOCOL_TYPE.A_SCOUT_DETAIL_INFO:	OnRecv_A_SCOUT_DETAIL_INFO(reader); break;
		  case PROTOCOL_TYPE.A_SCOUT_DISPATCH:		OnRecv_A_SCOUT_DISPATCH(reader); 		break;
		  case PROTOCOL_TYPE.A_SCOUT_RECRUIT:			OnRecv_A_SCOUT_RECRUIT(reader); 		break;
		  
				//player piece
		  case PROTOCOL_TYPE.A_PIECE_INFO:					OnRecv_A_PIECE_INFO(reader);					break;
		  case PROTOCOL_TYPE.A_PIECE_EXCHANGE:			OnRecv_A_PIECE_EXCHANGE(reader);			break;

		  case PROTOCOL_TYPE.A_RECRUIT_LOBBY_INFO:		OnRecv_A_RECRUIT_LOBBY_INFO(reader);  break;
		  case PROTOCOL_TYPE.E_AUCTION_ITEM_SOLD:			OnRecv_E_AUCTION_ITEM_SOLD(reader);  	break;

		  //others
		  case PROTOCOL_TYPE.A_SCOUT_RELEASE:					OnRecv_A_SCOUT_RELEASE(reader); 			break;
		  case PROTOCOL_TYPE.A_PIECE_DAILYCOUNT_EXTEND:	OnRecv_A_PIECE_DAILYCOUNT_EXTEND(reader);	break;

		  default:		GlobalProtocol.OnRecvMessage(type, reader); break;
		}
	}
  
	//lobby
	public void OnSend_R_RECRUIT_LOBBY_INFO()
	{
		GProtocol.OnSend_R_RECRUIT_LOBBY_INFO();
	}
	
	void OnRecv_A_RECRUIT_LOBBY_INFO(PacketRead reader)
	{
		var	  res = GProtocol.OnRecv_A_RECRUIT_LOBBY_INFO(reader);
		if(res.isOK && null!=lobbyScene)
		{
			lobbyScene.ApplyLobby();
		}
	}
	

	//Auction - List
	public void OnSend_R_AUCTION_INITIAL_LIST()
	{ 
		GProtocol.OnSend_R_AUCTION_INITIAL_LIST();
	}

  void OnRecv_A_AUCTION_INITIAL_LIST(PacketRead reader)
  {
    Result res = GProtocol.OnRecv_A_AUCTION_INITIAL_LIST(reader);
		#if UNITY_EDITOR
		Debug.LogWarningFormat("#Net# OnRecv_A_AUCTION_INITIAL_LIST Server:{0}", res.server);
		#endif

    switch((INITIAL_LIST_RES)res.server)
    {
      case INITIAL_LIST_RES.SUCCESS:
				auctionScene.ApplyValueList();

      break;

      case INITIAL_LIST_RES.FAIL:
      default:
      break;
    }
  }

	//Auction - Lobby
	public void OnSend_R_AUCTION_BASEPRICE(List<int> lstPlayerID)
	{ 
		GProtocol.OnSend_R_AUCTION_BASEPRICE(lstPlayerID);
	}
  
  void OnRecv_A_AUCTION_BASEPRICE(PacketRead reader)
  {
    List<DefaultInfo>	lstInfo = new List<DefaultInfo>();
    Result res = GProtocol.OnRecv_A_AUCTION_BASEPRICE(reader, out lstInfo);

    switch((BASEPRICE_RES)res.server)
    {
      case BASEPRICE_RES.SUCCESS:
        SetBasePriceListByCurrScene(auctionScene.currStat, lstInfo);

        auctionScene.Refresh();
				auctionMgr.recruitInfo.ClearListPlayerID();
      break;
      
      case BASEPRICE_RES.FAIL:
      default:
      break;
    }
  }
  
  void SetBasePriceListByCurrScene(PlayerRecruit.AuctionState stat, List<DefaultInfo> lstInfo)
  {
    lstInfo.Sort(auctionMgr.CompareByPrice_Down);

    switch(stat)
    {
      case PlayerRecruit.AuctionState.Main:
        auctionMgr.recruitInfo.lstSortByPrice.Clear();
        for(int i=0; i<lstInfo.Count; ++i) auctionMgr.recruitInfo.lstSortByPrice.Add(lstInfo[i]);
      break;
      
      case PlayerRecruit.AuctionState.Favorite:
        auctionMgr.favoriteInfo.lstSortByPrice.Clear();
        for(int i=0; i<lstInfo.Count; ++i) auctionMgr.favoriteInfo.lstSortByPrice.Add(lstInfo[i]);
      break;
    }
  }
  
	//Auction - Weekly
  public void OnSend_R_AUCTION_WEEKLY_PRICE(int playerID, int enchant)
  {
    GProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(playerID, enchant);
  }
  
  void OnRecv_A_AUCTION_WEEKLY_PRICE(PacketRead reader)
  {
	WeeklyPrice info;
    Result res = GProtocol.OnRecv_A_AUCTION_WEEKLY_PRICE(reader, out info);

		switch((AUCTION)res.server)
		{
		  case AUCTION.AUCTION_SUCCESS:
			if( MainUI.IsActiveUI(UI.PlayerDetailBoxUI)	)
			{
			  PlayerDetailBoxUI		 detailUI=MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI);
			  if(detailUI.setInfo.mainPlayer.playerID==info.playerID)
			  {
				PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Auction, info); return;
			  }
			}
			
			if( MainUI.IsActiveUI(UI.AuctionLineupViewBox)	)
			{
			  AuctionLineupViewBoxUI.RefreshWeeklyAuctionPrice(info);
			}
			else if(IsAuctionScene())
			{
			  PlayerRecruit.AuctionState currState = auctionScene.currStat;
			  
			  switch(currState)
			  {
				case PlayerRecruit.AuctionState.Main:        auctionScene.ApplyPlayerInfo(auctionMgr.recruitInfo.selectInfo, info); break;
				case PlayerRecruit.AuctionState.Favorite:      auctionScene.ApplyPlayerInfo(auctionMgr.recruitInfo.selectInfo, info); break;
				case PlayerRecruit.AuctionState.Regist:      auctionScene.ApplyRegistPlayerInfo(auctionMgr.registUID, info); break;
				
			  }
			}
		  break;
		  
		  default:
		  break;
		}

  }  

  bool IsAuctionScene()
  {
	if(scene.sceneMgr.currentScene == PlayerRecruitSubScene.Type.Auction)
	  return true;
	
	return false;
  }

  
	//Auction - list(history)
  public void OnSend_R_AUCTION_BUY_HISTORY()
  {
    GProtocol.OnSend_R_AUCTION_BUY_HISTORY();
  }
  
  void OnRecv_A_AUCTION_BUY_HISTORY(PacketRead reader)
  {
    List<DefaultInfo> lstInfo = null;
    Result res = GProtocol.OnRecv_A_AUCTION_BUY_HISTORY(reader, out lstInfo);

    switch((AUCTION)res.server)
    {
      case AUCTION.AUCTION_SUCCESS:
        CopyList(auctionMgr.recruitRecord.lstRecordInfo, lstInfo);
        AuctionRecruitRegistPopupUI.RefreshRecruit();
      break;
      
      case AUCTION.AUCTION_FAIL:
      default:
      break;
    }
  }
  
  void CopyList(List<DefaultInfo> inList, List<DefaultInfo> copyList)
  {
    inList.Clear();
    for(int i=0; i<copyList.Count; ++i)
    {
      inList.Add(copyList[i]);
    }
  }

	
	


	//Auction - regist_info (request) - for click card
  public void OnSend_R_AUCTION_REGIST_INFO(int uniqueID)
  {
    PlayerBase base_ = cardMgr.FindCard(uniqueID);
    if(null==base_) return;
			
		OnSend_R_AUCTION_REGIST_INFO(base_);
  }

  void OnSend_R_AUCTION_REGIST_INFO(PlayerBase pBase)
  {
    GProtocol.OnSend_R_AUCTION_REGIST_INFO(pBase.uniqueID, pBase.playerID, pBase.playerEnchant);
  }
	//Auction - regist_info (response)
  void OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader)
  {
    Auction.DefaultRegistInfo info = null;
	  List<DefaultInfo> lstInfo = null;
    Result res = GProtocol.OnRecv_A_AUCTION_REGIST_INFO(reader, out info, out lstInfo);

    switch((AUCTION_REGIST)res.server)
    {
      case AUCTION_REGIST.SUCCESS:
        AuctionRegistBoxUI.Open(info.uID, false, info, lstInfo, OnRegistNextStep);
      break;
      
      default:
      break;
    }
  }

	//Auction - regist (request)
  public void OnSend_R_AUCTION_REGIST(int uniqueID, Int64 price)
  {
    PlayerBase base_ = cardMgr.FindCard(uniqueID);
    if(null==base_) return;
		
		byte	   lockState = base_.isLock ? (byte)1 : (byte)0;
    GProtocol.OnSend_R_AUCTION_REGIST(uniqueID, price, lockState);
  }

  //Auction - regist (response)
  void OnRecv_A_AUCTION_REGIST(PacketRead reader)
  {
    Auction.DefaultRegistInfo info = null;
    Result res = GProtocol.OnRecv_A_AUCTION_REGIST(reader, out info);

    switch((AUCTION_REGIST)res.server)
    {
      case AUCTION_REGIST.SUCCESS:
        PlayerBase pBase = Utility.FindPlayerCard(info.uID);
        if(null!=pBase)
        {
          string str = Utility.GetStringFormat(933130, pBase.name);
          MessageUI.Active(str, 2f, true);
        }

				Utility.RemovePlayerCard(cardMgr.FindCard(info.uID));
		auctionScene.Refresh();

		Utility.CheckNoticeMark_Enchant();
		MainTopUI.RefreshMyMoney();
      break;

      case AUCTION_REGIST.ALREADY_FAIR:
		MessageUI.Active(933103, -1f, true);
      break;
      
      case AUCTION_REGIST.SHORTAGE_FEE:
		MessageUI.Active(933100, -1f, true);
      break;

      case AUCTION_REGIST.LACK_OF_BASIC_PRICE:
		MessageUI.Active(933101, -1f, true);
      break;
      
      case AUCTION_REGIST.PRICE_RANGER_EXCEED:
		MessageUI.Active(933104, -1f, true);
      break;

      case AUCTION_REGIST.EXCEEDED_THE_DUPLICATE:
        MessageUI.Active(933106, -1f, true);
      break;

      case AUCTION_REGIST.FAILED_LOCK:
        MessageUI.Active(933105, -1f, true);
      break;

      case AUCTION_REGIST.NOT_ENOUGH_AUCTION_SLOT:
        MessageUI.Active(933121, -1f, true);
      break;

      default:
      MessageUI.Active(933102, -1f, true);
      break;
    }
  }

  //Auction - reregist_info (request)
  public void OnSend_R_AUCTION_REREGIST_INFO(Int64 tradeNo)
  {
    GProtocol.OnSend_R_AUCTION_REREGIST_INFO(tradeNo);
  }

  //Auction - reregist_info (response)
  void OnRecv_A_AUCTION_REREGIST_INFO(PacketRead reader)
  {
    Auction.DefaultRegistInfo info = null;
    List<DefaultInfo> lstInfo = null;
    Result res = GProtocol.OnRecv_A_AUCTION_REREGIST_INFO(reader, out info, out lstInfo);

    switch((AUCTION_REREGIST)res.server)
    {
      case AUCTION_REREGIST.SUCCESS:
        AuctionRegistBoxUI.Open(0, true, info, lstInfo, OnRegistNextStep);
      break;
      
      case AUCTION_REREGIST.OVER_PLAYER_GRADE:
		MessageUI.Active(933099, -1f, true);
      break;

      default:
        MessageUI.Active(933102, -1f, true);
      break;
    }
  }
  
  void OnRegistNextStep(bool isReregist, DefaultRegistInfo info)
  {
    if(isReregist)
    {
      OnSend_R_AUCTION_REREGIST(info);
    }
    else
    {
      OnSend_R_AUCTION_REGIST(info.uID, info.userPrice);
    }
  }
  
  //Auction - reregist (request)
  public void OnSend_R_AUCTION_REREGIST(Int64 tradeNo, byte stat, int playerID, int enchant, Int64 rePrice)
  {
    GProtocol.OnSend_R_AUCTION_REREGIST(tradeNo, stat, playerID, enchant, rePrice);
  }
  public void OnSend_R_AUCTION_REREGIST(DefaultRegistInfo info)
  {
    OnSend_R_AUCTION_REREGIST(info.defInfo.tradeNo, (byte)info.stat, info.defInfo.playerID, info.defInfo.enchant, info.userPrice);
  }
  
  //Auction - reregist (response)
  void OnRecv_A_AUCTION_REREGIST(PacketRead reader)
  {
    Auction.DefaultRegistInfo info = null;
    
    Result res = GProtocol.OnRecv_A_AUCTION_REREGIST(reader, out info);

    switch((AUCTION_REREGIST)res.server)
    {
      case AUCTION_REREGIST.SUCCESS:
        
        auctionScene.AdjustRegistCount(auctionMgr.registCount, auctionMgr.registCountMax);

		MainTopUI.RefreshMyMoney();
		
		PlayerBase pBase = PlayerFactory.BuildNewCard(info.defInfo.playerID, info.defInfo.enchant, 0);
		if(null!=pBase)
		{
		  string str = Utility.GetStringFormat(933130, pBase.name);
		  MessageUI.Active(str, 2f, true);
		}
		
		auctionMgr.registRecord.Refresh(info.oldTradeNo, info);
		auctionMgr.registRecord.lstRecordInfo.Sort(auctionMgr.MultyCompareByRegist);
		AuctionRecruitRegistPopupUI.Refresh();


        break;

	  case AUCTION_REREGIST.OVER_PLAYER_GRADE:
		MessageUI.Active(933099, -1f, true);
	  break;
	  
      case AUCTION_REREGIST.SHORTAGE_FEE:
		MessageUI.Active(933100, -1f, true);
      break;
      
      case AUCTION_REREGIST.PRICE_RANGER_EXCEED:
        MessageUI.Active(933101, -1f, true);
      break;
      	  
      default:
        MessageUI.Active(933102, -1f, true);
      break;
    }
  }

	//Auction - regist_list(response)
  public void OnSend_R_AUCTION_REGIST_HISTORY()
  {
    GProtocol.OnSend_R_AUCTION_REGIST_HISTORY();
  }
  
  void OnRecv_A_AUCTION_REGIST_HISTORY(PacketRead reader)
  {
    List<Auction.DefaultRegistInfo> lstRegistInfo = null;
	
    Result res = GProtocol.OnRecv_A_AUCTION_REGIST_HISTORY(reader, out lstRegistInfo);

    switch((AUCTION_REGIST)res.server)
    {
		case AUCTION_REGIST.SUCCESS:
			//list sort
			lstRegistInfo.Sort(auctionMgr.MultyCompareByRegist);
			
			//initial setting
			auctionMgr.registRecord.Clear();
			//packet copy
			for(int i=0; i<lstRegistInfo.Count; ++i) auctionMgr.registRecord.lstRecordInfo.Add(lstRegistInfo[i]);
			AuctionRecruitRegistPopupUI.Refresh();
			
			auctionScene.AdjustRegistCount(auctionMgr.registCount, auctionMgr.registCountMax);
			
		break;
		
      default:
      break;
    }
  }

	//Auction - sold - recv(response)
  public void OnSend_R_AUCTION_SOLD_RECV(List<Int64> lstTradeNo)
  {
    GProtocol.OnSend_R_AUCTION_SOLD_RECV(lstTradeNo);
  }

  void OnRecv_A_AUCTION_SOLD_RECV(PacketRead reader)
  {
    RegistReward info = null;
    Result res = GProtocol.OnRecv_A_AUCTION_SOLD_RECV(reader, out info);
		
    switch((AUCTION_RECV)res.server)
    {
      case AUCTION_RECV.SUCCESS:
 		auctionMgr.registReward.Clear();
		auctionMgr.registReward.Copy(info);
		
		//money reward
		for(int i=0; i<auctionMgr.registReward.lstRewardTradeNo.Count; ++i)
		{
			Int64 tradeNo = auctionMgr.registReward.lstRewardTradeNo[i];
			
			PlayerBase pBase = auctionMgr.FindRegistPlayerByTradeNo(tradeNo);
			if(null!=pBase)
			{
				Int64 price = (Int64)((float)(pBase.price * info.commissionPercent) / 100f);
			}
		}
				
		MainTopUI.RefreshMyMoney();
		OnSend_R_AUCTION_REGIST_HISTORY();	//load again
		
        break;

      case AUCTION_RECV.RECV_FAIL:
		MessageUI.Active(933107, 3f, true);
      break;

      default:
        MessageUI.Active(933102, 3f, true);
      break;
    }
  }


	//Auction - fail - recv(response)
  public void OnSend_R_AUCTION_SOLD_FAILED_RECV(Int64 tadeNo)
  {
    GProtocol.OnSend_R_AUCTION_FAILED_RECV(tadeNo);

  }

  void OnRecv_A_AUCTION_SOLD_FAILED_RECV(PacketRead reader)
  {
    DefaultInfo info = null;
    Result res = GProtocol.OnRecv_A_AUCTION_FAILED_RECV(reader, out info);

    switch((AUCTION_RECV)res.server)
    {
      case AUCTION_RECV.SUCCESS:
        PlayerBase pBase = PlayerFactory.BuildNewCard(info.playerID, info.enchant, 0);
        if(null!=pBase)
        {
          userBase.InitPrevExchange();
        }

        MessageUI.Active(933092, 3f, true);

		OnSend_R_AUCTION_REGIST_HISTORY();	//load again
      break;

      case AUCTION_RECV.RECV_FAIL:
        MessageUI.Active(933107, 3f, true);
      break;

      default:
        MessageUI.Active(933102, 3f, true);
      break;
    }
  }
  

  
	//Auction - add favorite (request)
  public void OnSend_N_AUCTION_FAVORITE_ADD(int playerID)
  {
    GProtocol.OnSend_N_AUCTION_FAVORITE_ADD(playerID);

    auctionMgr.favoriteInfo.lstPlayerID.Add(playerID);
    if(auctionScene.currStat==PlayerRecruit.AuctionState.Favorite)  OnSend_R_AUCTION_BASEPRICE(auctionMgr.favoriteInfo.lstPlayerID);
  }

	//Auction - remove favorite (request)
  public void OnSend_N_AUCTION_FAVORITE_REMOVE(int playerID)
  {
    GProtocol.OnSend_N_AUCTION_FAVORITE_REMOVE(playerID);
	
	auctionMgr.favoriteInfo.RemovePlayerID(playerID);
    if(auctionScene.currStat==PlayerRecruit.AuctionState.Favorite)  OnSend_R_AUCTION_BASEPRICE(auctionMgr.favoriteInfo.lstPlayerID);
  }

	//Auction - buy (request)
  public void OnSend_R_AUCTION_BUY(int playerID, int enchant, Int64 price)
  {
    GProtocol.OnSend_R_AUCTION_BUY(playerID, enchant, price);
  }
  public void OnSend_R_AUCTION_BUY(DefaultInfo info)
  {
    OnSend_R_AUCTION_BUY(info.playerID, info.enchant, info.price);
  }

  void OnRecv_A_AUCTION_BUY(PacketRead reader)
  {
    DefaultInfo info = null;
    Result res = GProtocol.OnRecv_A_AUCTION_BUY(reader, out info);

    switch((AUCTION_BUY)res.server)
    {
      case AUCTION_BUY.SUCCESS:
        MainTopUI.RefreshMyMoney();
        auctionScene.RefreshGoodsList(info.playerID);

		PlayerBase pBase = PlayerFactory.BuildNewCard(info.playerID, info.enchant, 0);
		if(null!=pBase)
		{
		  string str = Utility.GetStringFormat(933122, pBase.name);
		  MessageUI.Active(str, 2f, true);
		}		
      break;

      case AUCTION_BUY.LACK_OF_CURRENCY:
		MessageUI.Active(933090, -1f, true);
      break;

      case AUCTION_BUY.EXTINCTION:
		MessageUI.Active(933091, -1f, true);
      break;
      
      case AUCTION_BUY.NOT_SELL_CONDITIONS:
        MessageUI.Active(933089, -1f, true);
      break;

      default:
        Debug.LogError("AUCTION_BUY is Error !!");
      break;
    }
  }

	//Auction - regist_count (request)
  public void OnSend_R_AUCTION_REGIST_COUNT()
  {
    GProtocol.OnSend_R_AUCTION_REGIST_COUNT();
  }
  
  void OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
  {
    Result res = GProtocol.OnRecv_A_AUCTION_REGIST_COUNT(reader);

    switch((AUCTION_REGIST_COUNT)res.server)
    {
      case AUCTION_REGIST_COUNT.SUCCESS:
			auctionScene.AdjustRegistCount(auctionMgr.registCount, auctionMgr.registCountMax);
		break;

	  default:
      break;
    }
  }
	

	//Auction - weekly graph (request)
  public void OnSend_R_AUCTION_GOODS_GRAPH(int playerID, int enchant)
  {
    GProtocol.OnSend_R_AUCTION_GOODS_GRAPH(playerID, enchant);
  }

  void OnRecv_A_AUCTION_GOODS_GRAPH(PacketRead reader)
  {
    List<DefaultInfo> lstDefaultInfo = null;
    WeeklyPrice info = null;
    Result res = GProtocol.OnRecv_A_AUCTION_GOODS_GRAPH(reader, out lstDefaultInfo, out info);

    switch((AUCTION)res.server)
    {
      case AUCTION.AUCTION_SUCCESS:
        if(null==lstDefaultInfo || null==info) return;
		
		lstDefaultInfo.Sort(auctionMgr.MultyCompareByEnchantPrice);
        auctionScene.ApplyGoodsAndPlayerInfo(lstDefaultInfo, info);
      break;
      
      default:
      break;
    }
  }
  
	//Auction - sold(event)
  public void OnRecv_E_AUCTION_ITEM_SOLD(PacketRead reader)
  {
    if(GProtocol.OnRecv_E_AUCTION_ITEM_SOLD(reader, out _).isOK)
    {
      Utility.CheckNoticeMark_Auction(1);
      if(null!=auctionScene) auctionScene.AdjustRegistCount(auctionMgr.registCount, auctionMgr.registCountMax);
      if(null!=lobbyScene)   lobbyScene.ApplyLobby();
    }
  }

	//Auction - player event sell info(request)
  public void OnSend_R_AUCTION_EVENT_SELL_INFO(Int64 tradeNo)
  {
    GProtocol.OnSend_R_AUCTION_EVENT_SELL_INFO(tradeNo);
  }

  void OnRecv_A_AUCTION_EVENT_SELL_INFO(PacketRead reader)
  {
    EventSellInfo info = null;
    Result res = GProtocol.OnRecv_A_AUCTION_EVENT_SELL_INFO(reader, out info);

    switch((AUCTION_EVENT_SELL)res.server)
    {
      case AUCTION_EVENT_SELL.SUCCESS:
        PlayerRecruitCommonPopupUI.Refresh(PlayerRecruitCommonPopupUI.Type.Auction_EventSell, info);
      break;

      case AUCTION_EVENT_SELL.NO_SELL_DATA:
        MessageUI.Active(933146, -1f, true);
      break;

      case AUCTION_EVENT_SELL.LACK_OF_CURRENCY:
        MessageUI.Active(933090, -1f, true);
      break;

      case AUCTION_EVENT_SELL.EXTINCTION:
        MessageUI.Active(933147, -1f, true);
      break;

      default:
        MessageUI.Active(933110, res.server, true);
      break;
    }
  }
	//Auction - player event sell(request)
  public void OnSend_R_AUCTION_EVENT_SELL(Int64 tradeNo)
  {
    GProtocol.OnSend_R_AUCTION_EVENT_SELL(tradeNo);
  }

  void OnRecv_A_AUCTION_EVENT_SELL(PacketRead reader)
  {
    EventSellResult info = null;
    Result res = GProtocol.OnRecv_A_AUCTION_EVENT_SELL(reader, out info);

    switch((AUCTION_EVENT_SELL)res.server)
    {
      case AUCTION_EVENT_SELL.SUCCESS:
        PlayerBase pBase = PlayerFactory.BuildNewCard(info.playerInfo.playerID, info.playerInfo.enchant, 0);
        if(null!=pBase)
        {
          string str = Utility.GetStringFormat(933145, pBase.name);
          MessageUI.Active(str, -1f, true);
        }
        MainTopUI.RefreshMyMoney();
        OnSend_R_AUCTION_REGIST_HISTORY();  //load again
      break;

      case AUCTION_EVENT_SELL.NO_SELL_DATA:
        MessageUI.Active(933146, -1f, true);
      break;

      case AUCTION_EVENT_SELL.LACK_OF_CURRENCY:
        MessageUI.Active(933090, -1f, true);
      break;

      case AUCTION_EVENT_SELL.EXTINCTION:
        MessageUI.Active(933147, -1f, true);
      break;

      default:
        MessageUI.Active(933110, res.server, true);
      break;
    }
  }

	//Scout - Info (request)
	public void OnSend_R_SCOUT_INFO()
	{
		GProtocol.OnSend_R_SCOUT_INFO();
	}

	void OnRecv_A_SCOUT_INFO(PacketRead reader)
	{
		var res = GProtocol.OnRecv_A_SCOUT_INFO(reader);

		switch(res.server)
		{
		  case 0:
			scoutMgr.isLoaded_ScoutPacket = true;
			scoutScene.RefreshScouterInfo();
		  break;
		  
		  case 1:
			Debug.LogWarning("Scout : List not Exists!!!");
		  break;
		  
		  default:
			Debug.LogWarningFormat("#Network : OnRecv_A_SCOUT_INFO Error {0}", res.ToString());
		  break;
		}
	}

	//Scout - Detail Info (request)
	public void OnSend_R_SCOUT_DETAIL_INFO(byte btScoutKind)
	{
		GProtocol.OnSend_R_SCOUT_DETAIL_INFO(btScoutKind);
	}

	void OnRecv_A_SCOUT_DETAIL_INFO(PacketRead reader)
	{
		Scouter scouter = new Scouter();
		var res = GProtocol.OnRecv_A_SCOUT_DETAIL_INFO(reader, ref scouter);

		switch(res.server)
		{
		  case 0:
			scoutScene.RefreshScoutPlayerInfo(scouter);
		  break;
		  
		  case 1:
			Debug.LogWarning("Scout Detail : List not Exists!!!");
		  break;
		  
		  default:
			Debug.LogWarningFormat("#Network : OnRecv_A_SCOUT_DETAIL_INFO Error {0}", res.ToString());
		  break;
		}
	}

	//Scout - Lead (request)
	public void OnSend_R_SCOUT_DISPATCH(byte btScoutKind, int[] optionData)
	{
		GProtocol.OnSend_R_SCOUT_DISPATCH(btScoutKind, optionData);
	}

	void OnRecv_A_SCOUT_DISPATCH(PacketRead reader)
	{
		Scouter scouter = new Scouter();
		var res = GProtocol.OnRecv_A_SCOUT_DISPATCH(reader, ref scouter);

		switch(res.server)
		{
		  case 0:
			scoutScene.RefreshScoutPlayerInfo(scouter);
			MainTopUI.RefreshMyMoney();
		  break;

		  case 1:
			MessageUI.Active(931022, -1f, true);
		  break;

		  default:
			MessageUI.Active(931020, -1f, true);
			Debug.LogErrorFormat("#Network : OnRecv_A_SCOUT_DISPATCH Error {0}", res.ToString());
		  break;
		}
	}

	//Scout - Recruit (request)
	public void OnSend_R_SCOUT_RECRUIT(byte btScoutKind, byte btPlayerIndex)
	{
		GProtocol.OnSend_R_SCOUT_RECRUIT(btScoutKind, btPlayerIndex);
	}

	void OnRecv_A_SCOUT_RECRUIT(PacketRead reader)
	{
		Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_RECRUIT);
		WaitingUI.Active(false, null);

		ScoutPlayerInfo playerInfo = new ScoutPlayerInfo();
		var res = GProtocol.OnRecv_A_SCOUT_RECRUIT(reader, ref playerInfo);

		switch(res.server)
		{
		  case 0:
			scoutScene.RefreshScouterInfo();
			MainTopUI.RefreshMyMoney();
			scoutScene.CompleteScouterPlayerInfo(playerInfo.btPlayerIndex);

			if(playerInfo.IsFullInven == 1)
			{
			  MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, Utility.GetString(931000), Utility.GetString(931023));
			  break;
			}
			
			PlayerBase pBase = cardMgr.BuildCard(playerInfo.nUniqueID, playerInfo.nPlayerUID, playerInfo.btEnchant);

			if(null!=pBase)
			{
			  pBase.trainingEXP = 0;
 			  pBase.trainingPoint = 0;
			  pBase.remainRecharter = playerInfo.btRecharter;
			  pBase.SetRentalState(playerInfo.btRecharterAble);
			  pBase.isLock = false;
			  pBase.skillUID = playerInfo.nSkillUID;
			  pBase.price = playerInfo.nPlayerPrice;

			  collectionMgr.CheckingCard(pBase);
			}

			MessageUI.Active(931026, -1f, true);
			Utility.CheckNoticeMark_Enchant();
		  break;
		  
		  case 1:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 931000, 931020);
		  break;

		  case 2:
			userBase.InitPrevExchange();

			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 931000, 931021);
		  break;

		  case 3:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 931000, 931022);
		  break;

		  case 4:
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 931000, 931023);
		  break;
		  
		  default:
			Debug.LogErrorFormat("#Network : OnRecv_A_SCOUT_RECRUIT Error {0}", res.ToString());
		  break;
		}
	}

	//Scout - Release (request)
	public void OnSend_R_SCOUT_RELEASE(byte btScoutKind)
	{
		GProtocol.OnSend_R_SCOUT_RELEASE(btScoutKind);
	}

	void OnRecv_A_SCOUT_RELEASE(PacketRead reader)
	{
		var res = GProtocol.OnRecv_A_SCOUT_RELEASE(reader, out _);

		switch(res.server)
		{
		  case 0:
			scoutScene.RefreshScouterInfo();
			MessageUI.Active(931025, 2f, true);
		  break;

		  default:
			Debug.LogErrorFormat("#Network : OnRecv_A_SCOUT_RELEASE Error {0}", res.ToString());
		  break;
		}
	}
	

	//PlayerPiece - Piece Info(request)
	public void OnSend_R_PIECE_INFO()
	{
		GProtocol.OnSend_R_PIECE_INFO();
	}

	void OnRecv_A_PIECE_INFO(PacketRead reader)
	{
		var res = GProtocol.OnRecv_A_PIECE_INFO(reader);

		switch(res.server)
		{
		  case 0:
			scene.OnChange(PlayerRecruitSubScene.Type.PlayerPiece, false);
		  break;
		  
		  case 1:
			MessageUI.Active(928013, 1.5f, true);
		  break;
		  
		  default:
			Debug.LogError(string.Format("#Network : OnRecv_A_PIECE_INFO Error {0}", res));
		  break;
		}
	}
	
	//PlayerPiece - Piece Exchange(request)
	public void OnSend_R_PIECE_EXCHANGE(byte slotNo)
	{
		GProtocol.OnSend_R_PIECE_EXCHANGE(slotNo);
	}

	void OnRecv_A_PIECE_EXCHANGE(PacketRead reader)
	{
		PieceExchangeResultInfo exchangeInfo = new PieceExchangeResultInfo();
		var res = GProtocol.OnRecv_A_PIECE_EXCHANGE(reader, ref exchangeInfo);

		switch(res.server)
		{
		  case 0:
			PiecePlayerInfo piecePlayer = playerPieceMgr.playerPieceData.FindPiecePlayer(exchangeInfo.slotNo);
			if(null== piecePlayer || piecePlayer.playerUID!=exchangeInfo.playerUID)
			{
			  MessageUI.Active(928014, 1.5f, false);
			  break;
			}
			
			piecePlayer.UpdateExchange();
			playerPieceScene.RefreshByPlayerPiece(piecePlayer);
			
			PlayerBase pBase = PlayerFactory.BuildNewCard(exchangeInfo.playerUID, exchangeInfo.btEnchant, 0);
			if(null!=pBase)
			{
			  pBase.price = exchangeInfo.playerPrice;
			  MessageUI.Active(928015, 1.5f, true);

			  Utility.CheckNoticeMark_Enchant();
			}
			MainTopUI.RefreshMyMoney();
		  break;
			
		  case 1: //not exists player(src or target)
			MessageUI.Active(928016, 1.5f, false);
		  break;

		  case 2:	//already bag full
			MessageUI.Active(928017, 1.5f, false);
		  break;

		  case 3:	//not enough commission point
			MessageUI.Active(928018, 1.5f, false);
		  break;

		  default:
			Debug.LogError(string.Format("#Network : OnRecv_A_PIECE_EXCHANGE Error {0}", res));
		  break;
		}
	}

	//PlayerPiece - Piece Extend(request)
	public void OnSend_R_PIECE_DAILYCOUNT_EXTEND()
	{
		GProtocol.OnSend_R_PIECE_DAILYCOUNT_EXTEND();
	}
	
	void OnRecv_A_PIECE_DAILYCOUNT_EXTEND(PacketRead reader)
	{
		var res = GProtocol.OnRecv_A_PIECE_DAILYCOUNT_EXTEND(reader);

		switch(res.server)
		{
		  case 0:
			playerPieceScene.RefreshTodayPieceInfo();
			MainTopUI.RefreshMyMoney();
		   break;
		   
		  default:
			Debug.LogError(string.Format("#Network : OnRecv_A_PIECE_EXPAND Error {0}", res));
		  break;
		}
	}

 //Skill - Regrant (request)
  private int   skillChangeUID = 0;
  public void OnSend_R_TEAMCARD_SKILL_REGRANT(int uID)
  {
    PlayerBase pBase = (0 >= uID) ? null : cardMgr.FindCard(uID);
    if(null!=pBase)
    {
      SkillChangeCostData info = SkillChangeCostTBL.GetData(pBase.cardKind);
      if(null!=info)
      {
        skillChangeUID = uID;
        MessageBoxUI.Open(MsgType.OkCancel, OnMsgSkillChange, NotiType.Notification, 0, 925009, 0, 0, info.skillChangeCash, info.skillChangeMoney);
        return;
      }
    }

		MessageUI.Active(933118, 3f, true);
  }

  void OnMsgSkillChange(MsgID id)
  {
    if(MsgID.Ok==id)
    {
      PlayerBase pBase = (0 >= skillChangeUID) ? null : cardMgr.FindCard(skillChangeUID);
      if(null!=pBase)
      {
        SkillChangeCostData info = SkillChangeCostTBL.GetData(pBase.cardKind);
        if(null!=info)
        {
          if(!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, info.skillChangeMoney, null)) return;
          if(!Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, info.skillChangeCash, null)) return;
          
          GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT(skillChangeUID);
          return;
        }
      }

			MessageUI.Active(933118, 3f, true);
    }
  }
}
