/*
 * Holds serializable news records: NewsList wraps a List of News, and News keeps public fields
 * with get/set method pairs. The getters for subject, content, btn and btn2 pass the stored value
 * through GameManager.Instance.getString, while every other getter returns its field unchanged.
 * The setters all store values as given.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class NewsList
{
	/// <summary>
	/// Initialized inline, so a NewsList made with its constructor can be added to at once without
	/// a null check.
	/// </summary>
	public List<News> list = new List<News>();
}

[Serializable]
public class News
{
	public int _id;
	public string subject;
	public string content;
	public int type;
	public string amount;
	public int good;
	public string qa1;
	public string qa2;
	public string btn;
	public string btn2;
	
	public string name;
	public int rank;
	public int stat;
	public int val;
	public int chnum;
	public string etc;
	public string etc2;

	public int get_id()
	{
		return _id;
	}

	public void set_id( int _id )
	{
		this._id = _id;
	}

	/// <summary>
	/// Returns the stored subject passed through getString, so the result can differ from what
	/// setSubject stored. GameManager.Instance must be available whenever this is called.
	/// </summary>
	public string getSubject()
	{
		return GameManager.Instance.getString( subject );
	}

	public void setSubject(string subject)
	{
		this.subject = subject;
	}

	public string getContent()
	{
		return GameManager.Instance.getString( content );
	}

	public void setContent(string content)
	{
		this.content = content;
	}

	public int getType()
	{
		return type;
	}

	public void setType(int type)
	{
		this.type = type;
	}

	public string getAmount()
	{
		return amount;
	}

	public void setAmount(string amount)
	{
		this.amount = amount;
	}

	public int getGood()
	{
		return good;
	}

	public void setGood(int good)
	{
		this.good = good;
	}

	public string getQa1()
	{
		return qa1;
	}

	public void setQa1(string qa1)
	{
		this.qa1 = qa1;
	}

	public string getQa2()
	{
		return qa2;
	}

	public void setQa2(string qa2)
	{
		this.qa2 = qa2;
	}

	/// <summary>
	/// Like getSubject and getContent, this converts the raw btn value through getString. getBtn2
	/// does the same for btn2.
	/// </summary>
	public string getBtn()
	{
		return GameManager.Instance.getString( btn );
	}

	public void setBtn(string btn)
	{
		this.btn = btn;
	}
	
	public string getBtn2()
	{
		return GameManager.Instance.getString( btn2 );
	}
	
	public void setBtn2(string btn2)
	{
		this.btn2 = btn2;
	}
	
	/// <summary>
	/// From here to the end, each getter returns its field unchanged, with no getString step.
	/// </summary>
	public string getName()
	{
		return this.name;
	}
	
	public void setName(string name)
	{
		this.name = name;
	}
	
	public int getRank()
	{
		return this.rank;
	}
	
	public void setRank(int rank)
	{
		this.rank = rank;
	}

	public int getStat()
	{
		return this.stat;
	}
	
	public void setStat(int stat)
	{
		this.stat = stat;
	}

	public int getVal()
	{
		return this.val;
	}
	
	public void setVal(int val)
	{
		this.val = val;
	}

	public int getChnum()
	{
		return this.chnum;
	}
	
	public void setChnum(int chnum)
	{
		this.chnum = chnum;
	}

	public string getEtc()
	{
		return this.etc;
	}
	
	public void setEtc(string etc)
	{
		this.etc = etc;
	}

	public string getEtc2()
	{
		return this.etc2;
	}
	
	public void setEtc2(string etc2)
	{
		this.etc2 = etc2;
	}
}
