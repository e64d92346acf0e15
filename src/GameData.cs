using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

/// <summary>
/// Facade over one save file. Every getter reads and deserializes the whole file, and every setter
/// reads it, changes one field and rewrites the whole file.
/// </summary>
public class GameData
{
    /// <summary>
    /// Recibe la cantidad de bolas que se tienen en el juego que son de pago.
    /// </summary>
    public static int CountTotalAvailableBalls = 36;
    public static int CountTotalAvailableSpecialBalls = 33;

    public static int CountTotalAvailableObjetives = 42;
    public static int CountTotalAvailableSpecialObjetives = 26;

    private static GameData _instance;

    /// <summary>
    /// These static counters are never written to the save file.
    /// </summary>
    public static int CurrentGameOverConsecutives;
    public static int CurrentRouletteItemStarConsecutives;

    public GameData() { }

    /// <summary>
    /// Instancia de inicializacion de datos que se utilizaran en el juego, los datos son sobre estrellas
    /// bolas y objetivos.
    /// </summary>
	public static GameData Instance {
		get {
            if (_instance == null)  _instance = new GameData();
            return _instance;
		}
	}

	/// <summary>
	/// Controla las Estrellas totales que contiene el jugador.
	/// </summary>
	/// <value>Numero total de estrellas disponibles del jugador</value>
	public int Stars {
		get {
            return Data.Starts;
		}
		set {
            // Read, change, write back: Data returns a freshly deserialized object, so setting
            // Data.Starts directly would change a copy and never be saved.
            var _data = Data;
            _data.Starts = value;
			Data = _data;
		}
	}

	/// <summary>
	/// Obtiene el modo actual del juego
	/// </summary>
	public GameMode CurrentMode {
		get {
            return Data.CurrentMode;
		}
		set {
            var _data = Data;
            _data.CurrentMode = value;
			Data = _data;
		}
	}
	
	/// <summary>
	/// Obtiene el Mejor puntaje del Juego en modo Endless
	/// </summary>
	/// <value>The best score endless mode.</value>
	public int BestScoreEndlessMode {
		get {
            return Data.BestScoreEndlessMode;
		}
		set {
            var _data = Data;
            _data.BestScoreEndlessMode = value;
			Data = _data;
		}
	}

	/// <summary>
	/// Obtiene el Mejor puntaje del Juego en modo TimeChallenge
	/// </summary>
	/// <value>The best score time challenge mode.</value>
	public int BestScoreTimeChallengeMode {
		get {
            return Data.BestScoreTimeChallengeMode;
		}
		set {
            var _data = Data;
            _data.BestScoreTimeChallengeMode = value;
			Data = _data;
		}
	}

	/// <summary>
	/// Puntaje total, que se guarda en la partida del jugador, para modo endless
	/// </summary>
	/// <value>The total score endless.</value>
	public int TotalScoreEndless {
		get {
            return Data.TotalScoreEndless;
		}
		set {
            var _data = Data;
            _data.TotalScoreEndless = value;
			Data = _data;
		}
	}

	/// <summary>
	/// Puntaje total, que se guarda en la partida del jugador, para modo TimeChallenge
	/// </summary>
	/// <value>The total score time challenge.</value>
	public int TotalScoreTimeChallenge {
		get {
            return Data.TotalScoreTimeChallenge;
		}
		set {
            var _data = Data;
            _data.TotalScoreTimeChallenge = value;
			Data = _data;
		}
	}
 	
	/// <summary>
	/// Obtiene y establece la Bola Seleccionada por el jugador
	/// </summary>
	/// <value>The current ball.</value>
	public Ball CurrentBall {
		get {
            return Data.CurrentBallData;
		}
		set {
            var _data = Data;
            _data.CurrentBallData = value;
			Data = _data;
		}
	}

    /// <summary>
	/// Obtiene y establece el Objetivo Seleccionado por el jugador
	/// </summary>
	/// <value>The current objetive.</value>
	public Objetive CurrentObjetive {
		get {
            return Data.CurrentObjetiveData;
		}
		set {
            var _data = Data;
            _data.CurrentObjetiveData = value;
			Data = _data;
		}
	}
	
	/// <summary>
	/// Obtiene el listado de Bolas que posee el jugador
	/// </summary>
	/// <value>The get my balls.</value>
	public List<Ball> GetMyBalls {
		get {
				// The list is a fresh copy from the file, and adding to it is not saved. Use the
				// GetAvailable methods to move items.
				return Data.MyBalls;
			}
	}
	
    /// <summary>
    /// Obtiene las bolas disponibles, se utiliza cuando ya el jugador compro una bola y esta puede ser
	/// extraida de la lista de compras
    /// </summary>
    /// <value>The get available balls.</value>
    public List<Ball> GetAvailableBalls
    {
    	get{        return Data.AvailableBalls; }
    }

    public List<Ball> GetAvailableSpecialBalls
    {
        get
        {
            return Data.AvailableSpecialBalls;
        }
    }
	
    public List<Objetive> GetMyObjetives
    {
        get
        {
            return Data.MyObjetives;
        }
    }

    public List<Objetive> GetAvailableObjetives
    {
        get
        {
            return Data.AvailableObjetives;
        }
    }

    public List<Objetive> GetAvailableSpecialObjetives
    {
        get{   return Data.AvailableSpecialObjetives;  }
    }
	/// <summary>
	/// Obtiene una bola de las disponibles de la lista de bolas, y cuando se obtiene una (nueva) se guarda en la
	/// lista de bolas que posee el jugador (MyBalls)
	/// </summary>
	/// <returns>The ball.</returns>
	/// <param name="number">Number.</param>
    public Ball GetAvailableBall(int number)
    {
        var _data = Data;
        var _list = _data.AvailableBalls;
        // number is a list index, not Ball.Number. Indices shift as items are removed, and an
        // out-of-range index throws ArgumentOutOfRangeException.
        var _ball = _list[number];
        _list.Remove(_ball);
        _data.AvailableBalls = _list;
        // The removal must be written before SaveMyNewBall. That method rereads the file, and
        // writing this copy afterwards would drop the added ball.
        Data = _data;
        SaveMyNewBall(_ball);
        return _ball;
    }

    public Ball GetAvailableSpecialBall(int number)
    {		
        // Same order and index rules as GetAvailableBall, applied to the special list.
        var _data = Data;
        var _list = _data.AvailableSpecialBalls;		
        var _ball = _list[number];
        _list.Remove(_ball);
        _data.AvailableSpecialBalls = _list;		
        Data = _data;
        SaveMyNewBall(_ball);
        return _ball;
    }

	/// <summary>
	/// Obtiene el Objetivo Disponible y lo registra en MyObjetives, como objetivo que posee
	/// el jugador
	/// </summary>
	/// <returns>The available objetive.</returns>
	/// <param name="number">Number.</param>
	public Objetive GetAvailableObjetive(int number)
    {
        var _data = Data;
        var _list = _data.AvailableObjetives;
        var _Objetive = _list[number];
        _list.Remove(_Objetive);
        _data.AvailableObjetives = _list;
        Data = _data;
        SaveMyNewObjetive(_Objetive);
        return _Objetive;
    }

	/// <summary>
    /// Obtiene el Objetivo especial que sea seleccionado por el número, lo elimina de la lista y lo añade
    /// en MyObjetives, que es la lista de Objetivos que el jugador posee.
    /// </summary>
    /// <returns>The available special objetive.</returns>
    /// <param name="number">Number.</param>
    public Objetive GetAvailableSpecialObjetive(int number)
    {
        var _data = Data;
        var _list = _data.AvailableSpecialObjetives;
        var _objetive = _list[number];
        _list.Remove(_objetive);
        _data.AvailableSpecialObjetives = _list;
        Data = _data;
        SaveMyNewObjetive(_objetive);
        return _objetive;
    }

	private void SaveMyNewBall(Ball ball)
    {
		var _data = Data;
		var _list = _data.MyBalls;
		_list.Add(ball);
		_data.MyBalls = _list;
		Data = _data;
    }

	private void SaveMyNewObjetive(Objetive objetive)
    {
		var _data = Data;
		var _list = _data.MyObjetives;
		_list.Add(objetive);
		_data.MyObjetives = _list;
		Data = _data;
    }
	
	/// <summary>
	/// Reset the best scores.
	/// </summary>
	public void ResetScores()
    {
		// Only best scores are cleared; the total scores that levels derive from are kept.
		BestScoreEndlessMode = 0;
        BestScoreTimeChallengeMode = 0;
	}

    /// <summary>
    /// Fecha del último regalo obtenido del mecanismo diario.
    /// </summary>
    /// <value>Last updated date.</value>
    public DateTime LastPresentDate
    {
    	// Holds DateTime.MinValue until first set, because GetInitialData does not set it.
    	get{ return Data.LastPresentData; }
    	set{
            var _data = Data;
            _data.LastPresentData = value;
            Data = _data;
    	}
    }

    /// <summary>
    /// Obtiene si se mostró la bienvenida
    /// </summary>
    /// <value><c>true</c> if this instance is first time; otherwise, <c>false</c>.</value>
    public bool IsFirstTime
    {
    	get{ return Data.IsFirsTime;  }
    	set{
            var _data = Data;
            _data.IsFirsTime = value;
            Data = _data;
    	}
    }

    /// <summary>
    /// Obtiene si el sonido está encendido o apagado
    /// </summary>
    /// <value><c>true</c> is Mute; otherwise, <c>false</c>.</value>
    public bool IsMute
    {
    	get{ return Data.IsMute; }
    	set{
            var _data = Data;
            _data.IsMute = value;
            Data = _data;
    	}
    }

    /// <summary>
    /// Obtiene si compro el no Ads
    /// </summary>
    /// <value><c>true</c> if no Ads was purchased; otherwise, <c>false</c>.</value>
    public bool NoAds
    {
        get{ return Data.NoAds; }
        set{
            var _data = Data;
            _data.NoAds = value;
            Data = _data;
        }
    }

	/// <summary>
	/// Determines whether this instance is not show rate us.
	/// </summary>
	/// <returns><c>true</c> if this instance is not show rate us; otherwise, <c>false</c>.</returns>
	public bool NotShowRateUs
	{
		get{ return Data.NotShowRateUs; }
		set{
			var _data = Data;
			_data.NotShowRateUs = value;
			Data = _data;
		}
	}

	/// <summary>
	/// Gets the intents rate us.
	/// </summary>
	/// <value>The intents rate us.</value>
	public int IntentsRateUs
	{
		get{ 
			return Data.IntentsRateUs; 
		}
		set{
			var _data = Data;
			_data.IntentsRateUs = value;
			Data = _data;
		}
	}

	/// <summary>
	/// Datos persistentes del juego, leidos y guardados en el archivo local.
	/// </summary>
    private PersistentData Data {
		get {
            // With no file, each read builds new initial data and writes nothing, until some
            // setter saves it.
            if (System.IO.File.Exists(Application.persistentDataPath + "/kys.dat")) {
                BinaryFormatter _bf = new BinaryFormatter();
                using (System.IO.FileStream _file = System.IO.File.Open(Application.persistentDataPath + "/kys.dat", System.IO.FileMode.Open))
                {
                    return (PersistentData)_bf.Deserialize(_file);
                }
            }
				return GetInitialData();
		}
		set {
            BinaryFormatter _bf = new BinaryFormatter();
            // File.Create truncates the existing file, so the whole object replaces the previous
            // contents.
            System.IO.FileStream _file = System.IO.File.Create(Application.persistentDataPath + "/kys.dat");
            _bf.Serialize(_file, value);
            _file.Close();
		}
	}
	
	/// <summary>
	/// Retorna la inicializacion de datos esto se cumple unicamente cuando el jugador juego por primera vez
	/// </summary>
	private PersistentData GetInitialData()
    {
        // Ball 0 and objective 0 are owned from the start. That is why the normal shop lists begin
        // at 1 while the special lists begin at 0.
        var _firstBall = new Ball(false, 0);
        var _firstObjetive = new Objetive(false, 0);
        
        var _initialData = new PersistentData
        {
            DataVersionNumber = Parameters.DataVersion,
            IsFirsTime = true,
            IsMute = false,
            Starts = Parameters.InitialStars,
            CurrentBallData = _firstBall,
            CurrentObjetiveData = _firstObjetive,
            AvailableBalls = new List<Ball>(),
            AvailableSpecialBalls = new List<Ball>(),
            AvailableObjetives = new List<Objetive>(),
            AvailableSpecialObjetives = new List<Objetive>(),
            MyBalls = new List<Ball> { _firstBall },
            MyObjetives = new List<Objetive> { _firstObjetive },
            NoAds = false
        };

        //THIS IS USED FOR CHECK OR EVALUATE FOR BALLS PURCHASED AND BALLS FOR START
        for (int i = 1; i <= CountTotalAvailableBalls; i++)
        {
        	_initialData.AvailableBalls.Add(new Ball(false,i));
        }

        // With 33, this makes special balls 0 to 32 available.
        for (int i = 0; i < CountTotalAvailableSpecialBalls; i++)
        {
            _initialData.AvailableSpecialBalls.Add(new Ball(true, i));
        }

        for (int i = 1; i <= CountTotalAvailableObjetives; i++)
        {
            _initialData.AvailableObjetives.Add(new Objetive(false, i));
        }

        for (int i = 0; i < CountTotalAvailableSpecialObjetives; i++)
        {
            _initialData.AvailableSpecialObjetives.Add(new Objetive(true, i));
        }
        
        return _initialData;
    }

    public void UpdateDataVersion(ref PersistentData data)
    {
        // Only the caller's object changes; nothing is written to disk here.
        data.DataVersionNumber = Parameters.DataVersion;
    }
}
