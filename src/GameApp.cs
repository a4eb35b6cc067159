/*
 * Boots the game and keeps the player's best score on disk. starup sets up ads and local table
 * data, loads asset bundles, and registers messages, data modules, view modules and client states.
 * It then enters the main menu, subscribes to the FinalScore and GetInterAd events, and asks the
 * server whether interstitial ads should be shown. A FinalScore event saves PlayDataModule's score
 * when it beats the stored best. PlayerScore loads lazily from a file and creates a fresh record
 * if reading fails.
 */
using System;
using System.IO;
using ClientServerCommon;
using Probuff;
using UnityEngine;

public class GameApp : StateContainer, EventObserver
{
	protected Probuff.PlayerScore _PlayerScore;

	public void starup()
	{
		MonoSingleton<AdManager>.getSingleton().Ad.init();
		MonoSingleton<AdManager>.getSingleton().Ad.showBannerAd();
		MonoSingleton<AdManager>.getSingleton().Ad.requesstInterstitial();
		Singleton<LocalModels.LocalModelManager>.getSingleton().initialize();
		ResourcesExt.loadAllCommonAssetbundles();
		initializeLocalData();
		registerAllMessage();
		registerAllDataModules();
		registerAllViewModules();
		registerAllState();
		// States are registered just above, so the main menu state exists when it is activated;
		// the event subscriptions are made before the CGShowInterAD request below is sent.
		activeState(ClientStates.MainMenuSteate);
		Singleton<EventSystem>.getSingleton().subscribeEvent(EventType.FinalScore, this);
		Singleton<EventSystem>.getSingleton().subscribeEvent(EventType.GetInterAd, this);
		MonoSingleton<HttpClient>.getSingleton().sendMessage(MessageIDs.CGShowInterAD, new CGShowInterAD());
		MtaService.SetDebugEnable(false);
		MtaService.SetInstallChannel("play");
		MtaService.StartStatServiceWithAppKey(GameConfig.MTA_APP_KEY_FOR_ANDROID);
	}

	public void onConnectedFailed()
	{
	}

	public void onConnectedSuccess()
	{
	}

	public void onDisconnected()
	{
	}

	public void update()
	{
	}

	private void registerAllMessage()
	{
		// The serializers cover the request types this class sends, and the deserializers cover
		// the reply types it reads back in handleEvent.
		ProbuffRegister.registerProbuffSerializer<CGScoreList>(MessageIDs.CGScoreList);
		ProbuffRegister.registerProbuffSerializer<CGShowInterAD>(MessageIDs.CGShowInterAD);
		ProbuffRegister.registerProbuffDeserializer<GCScoreList>(MessageIDs.GCScoreList);
		ProbuffRegister.registerProbuffDeserializer<GCShowInterAD>(MessageIDs.GCShowInterAD);
	}

	private void registerAllDataModules()
	{
		Singleton<DataModuleManager>.getSingleton().registerDataModule(new PlayDataModule());
	}

	private void registerAllViewModules()
	{
		ViewModuleManager viewModuleManager = Singleton<ViewModuleManager>.getSingleton();
		viewModuleManager.registerViewModule<MenuViewModule>(ViewLayer.VL_BOTTOM);
		viewModuleManager.registerViewModule<PlayingViewModule>(ViewLayer.VL_BOTTOM);
		viewModuleManager.registerViewModule<RankViewModule>(ViewLayer.VL_TOP);
		viewModuleManager.registerViewModule<InputNameViewModule>(ViewLayer.VL_TOP);
		viewModuleManager.registerViewModule<ResultViewModule>(ViewLayer.VL_TOP);
	}

	private void initializeLocalData()
	{
		Singleton<LocalModels.LocalModelManager>.getSingleton().initialize();
	}

	private void registerAllState()
	{
		registerState(new MainMenuState());
		registerState(new PlayingState());
	}

	public Probuff.PlayerScore PlayerScore
	{
		get
		{
			if (_PlayerScore == null)
			{
				loadUserData();
			}
			return _PlayerScore;
		}
	}

	protected string PlayerScoreFile => Application.persistentDataPath + "/tmp";

	/// <summary>
	/// Any exception while reading or deserializing is swallowed and treated like a missing file. A
	/// new record with a fresh GUID, an empty name and score 0 replaces it and is written back at
	/// once, so later loads find a file.
	/// </summary>
	protected void loadUserData()
	{
		bool loaded = false;
		if (File.Exists(PlayerScoreFile))
		{
			try
			{
				byte[] bytes = File.ReadAllBytes(PlayerScoreFile);
				ProbuffDeserializer<Probuff.PlayerScore> probuffDeserializer = new ProbuffDeserializer<Probuff.PlayerScore>();
				_PlayerScore = probuffDeserializer.deserialize(bytes) as Probuff.PlayerScore;
				loaded = true;
			}
			catch (Exception)
			{
			}
		}
		if (!loaded)
		{
			_PlayerScore = new Probuff.PlayerScore();
			_PlayerScore.userUUID = Guid.NewGuid().ToString();
			_PlayerScore.userName = string.Empty;
			_PlayerScore.userScore = 0;
			saveUserData();
		}
	}

	/// <summary>
	/// Overwrites the whole file with the current _PlayerScore.
	/// </summary>
	public void saveUserData()
	{
		ProbuffSerializer<Probuff.PlayerScore> probuffSerializer = new ProbuffSerializer<Probuff.PlayerScore>();
		byte[] bytes = probuffSerializer.serialize(_PlayerScore);
		File.WriteAllBytes(PlayerScoreFile, bytes);
	}

	public void handleEvent(EventObject eventObject)
	{
		switch (eventObject.m_eventId)
		{
		case EventType.FinalScore:
		{
			PlayDataModule dataModule = Singleton<DataModuleManager>.getSingleton().getDataModule<PlayDataModule>(DataModules.PlayDataModule);
			// Only a higher score is stored and saved: with a stored best of 120 and a new score
			// of 90, the file is left untouched.
			if (_PlayerScore.userScore < dataModule.Score)
			{
				_PlayerScore.userScore = dataModule.Score;
				saveUserData();
			}
			break;
		}
		case EventType.GetInterAd:
		{
			GCShowInterAD reply = eventObject.m_eventData as GCShowInterAD;
			// The server's reply overwrites GameConfig's default of true and decides whether
			// interstitial ads are shown.
			GameConfig.ShowInterAd = reply.isShow;
			Debug.Log("result:" + GameConfig.ShowInterAd);
			break;
		}
		}
	}
}
