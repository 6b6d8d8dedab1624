using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class WordDataLoad : MonoBehaviour
{
	// 어디서든 WordDataLoad를 쓸 수 있게 하는 변수
	public	static	WordDataLoad	_wordDataLoad;
	
	// 에디터에서 익스포트 시킨 엑셀 Xml을 데이터로 쓰기 위한 변수.
	public TextAsset				_wordXmlData;

	// 단어 수를 적을 때
	public int			_lastTextIdNum;

	// 스테이지에서 쓰일 단어들의 Min, Max 값을 입력하기 위한 변수.
	public bool			_allStageMinMaxWordInputEnd;
	// 언어 단어 데이터를 저장하기 위한 변수입니다.
	public Dictionary<int, string> _wordDataDbEn			=	new Dictionary<int, string>();
	public Dictionary<int, string> _wordDataDbKr			=	new Dictionary<int, string>();
	// 스테이지의 단어 데이터들의 값을 저장 하기 위한 변수.
	public Dictionary<int, int> _wordDataMin			=	new Dictionary<int, int>();
	public Dictionary<int, int> _wordDataMax			=	new Dictionary<int, int>();

	string[] language = { "English", "Korean" };

	void Awake ( )
	{
		if ( _wordDataLoad != null && _wordDataLoad != this )
		{
			Destroy ( gameObject );
		}
		else
		{
			DontDestroyOnLoad ( transform.gameObject );
			_wordDataLoad = this;

			// The read loop runs while i < _lastTextIdNum, so this makes the editor value
			// inclusive: 282 reads WORD_0 through WORD_282.
			_lastTextIdNum++;


			// Each call parses the stored XML again, once per language.
			WordDataRead ( _wordXmlData, language [ 0 ] );
			WordDataRead ( _wordXmlData, language [ 1 ] );
		}
	}

	// Use this for initialization
	void Start ( )
	{
	}

	// 단어 데이터 베이스를 읽어오기 위한 함수입니다.
	public void WordDataRead ( TextAsset _wordData, string _languageId )
	{
		XmlDocument _wordDataDb = new XmlDocument();
		// Parses the text stored under the PlayerPrefs key WordData, or the given asset while none
		// is stored.
		_wordDataDb.LoadXml( PlayerPrefs.HasKey("WordData") ? PlayerPrefs.GetString("WordData") : _wordData.text);

		for ( int i = 0; i < _lastTextIdNum; i++ )
		{
			// Each word is a node named WORD_<id> directly under rows, with one attribute per
			// language.
			string _wordPath = "/rows/WORD_" + i.ToString();
			XmlNodeList _nodes = _wordDataDb.SelectNodes ( _wordPath );
			
			if ( _languageId == language [ 0 ] )
			{
				foreach ( XmlNode _node in _nodes )
				{
					// Add throws on a repeated id, so each WORD_<id> node must be unique and each
					// language read only once.
					_wordDataDbEn.Add ( i, _node.Attributes [ _languageId ].Value );
				}
			}
			
			if ( _languageId == language [ 1 ] )
			{
				foreach ( XmlNode _node in _nodes )
				{
					_wordDataDbKr.Add ( i, _node.Attributes [ _languageId ].Value );
				}
			}
		}
	}

	// Page A_n 단어 보여줄 때의 단어 레인지
	public int [ ] ArrayBnStagePageA ( int _value )
	{
		// Each set lists word ids whose last entry is the first of the next set: A_n0 ends at 15
		// where A_n1 starts, and A_n4 ends at 71 where page B begins.
		int [ ] _dataBnA_n0	=	{ 0, 5, 10, 15 };
		int [ ] _dataBnA_n1	=	{ 15, 20, 25, 30 };
		int [ ] _dataBnA_n2	=	{ 30, 35, 40, 46 };
		int [ ] _dataBnA_n3	=	{ 46, 51, 56, 61 };
		int [ ] _dataBnA_n4	=	{ 61, 66, 71 };

		// Any value outside 0 to 4 returns four zeros.
		int [ ] _result	=	new int [ 4 ];
		if ( _value == 0 )
			_result		=	_dataBnA_n0;
		else if ( _value == 1 )
			_result		=	_dataBnA_n1;
		else if ( _value == 2 )
			_result		=	_dataBnA_n2;
		else if ( _value == 3 )
			_result		=	_dataBnA_n3;
		else if ( _value == 4 )
			_result		=	_dataBnA_n4;

		return _result;
	}

	// Page B_n 단어 보여줄 때의 단어 레인지
	public int [ ] ArrayBnStagePageB ( int _value )
	{
		int [ ] _dataBnB_n0	=	{ 71, 76, 81, 86 };
		int [ ] _dataBnB_n1	=	{ 86, 91, 96, 101 };
		int [ ] _dataBnB_n2	=	{ 101, 106, 111, 117 };
		int [ ] _dataBnB_n3	=	{ 117, 122, 127, 132 };
		int [ ] _dataBnB_n4	=	{ 132, 137, 142 };

		int [ ] _result	=	new int [ 4 ];
		if ( _value == 0 )
			_result		=	_dataBnB_n0;
		else if ( _value == 1 )
			_result		=	_dataBnB_n1;
		else if ( _value == 2 )
			_result		=	_dataBnB_n2;
		else if ( _value == 3 )
			_result		=	_dataBnB_n3;
		else if ( _value == 4 )
			_result		=	_dataBnB_n4;

		return _result;
	}

	// Page C_n 단어 보여줄 때의 단어 레인지
	public int [ ] ArrayBnStagePageC ( int _value )
	{
		int [ ] _dataBnC_n0	=	{ 142, 147, 152, 157 };
		int [ ] _dataBnC_n1	=	{ 157, 162, 167, 172 };
		int [ ] _dataBnC_n2	=	{ 172, 177, 182, 187 };
		int [ ] _dataBnC_n3	=	{ 187, 192, 197, 202 };
		int [ ] _dataBnC_n4	=	{ 202, 207, 212 };

		int [ ] _result	=	new int [ 4 ];
		if ( _value == 0 )
			_result		=	_dataBnC_n0;
		else if ( _value == 1 )
			_result		=	_dataBnC_n1;
		else if ( _value == 2 )
			_result		=	_dataBnC_n2;
		else if ( _value == 3 )
			_result		=	_dataBnC_n3;
		else if ( _value == 4 )
			_result		=	_dataBnC_n4;
		
		return _result;
	}

	// Page D_n 단어 보여줄 때의 단어 레인지
	public int [ ] ArrayBnStagePageD ( int _value )
	{
		int [ ] _dataBnD_n0	=	{ 212, 217, 222, 227 };
		int [ ] _dataBnD_n1	=	{ 227, 232, 237, 242 };
		int [ ] _dataBnD_n2	=	{ 242, 247, 252, 257 };
		int [ ] _dataBnD_n3	=	{ 257, 262, 267, 272 };
		int [ ] _dataBnD_n4	=	{ 272, 277, 282 };

		int [ ] _result	=	new int [ 4 ];
		if ( _value == 0 )
			_result		=	_dataBnD_n0;
		else if ( _value == 1 )
			_result		=	_dataBnD_n1;
		else if ( _value == 2 )
			_result		=	_dataBnD_n2;
		else if ( _value == 3 )
			_result		=	_dataBnD_n3;
		else if ( _value == 4 )
			_result		=	_dataBnD_n4;
		
		return _result;
	}
	
	// 스테이지 별로 오직 한 번만 호출 헤줄 단어의 최소값 함수
	public void InputWordMinInStage ( int _stageNum, int _minWordNum )
	{
		// Add throws if a stage number repeats; once the end flag is set, calls are ignored.
		if ( !_allStageMinMaxWordInputEnd )
			_wordDataMin.Add ( _stageNum, _minWordNum );
	}

	// 스테이지 별로 오직 한 번만 호출 헤줄 단어의 최대값 함수
	public void InputWordMaxInStage ( int _stageNum, int _maxWordNum )
	{
		if ( !_allStageMinMaxWordInputEnd )
			_wordDataMax.Add ( _stageNum, _maxWordNum );
	}
}
