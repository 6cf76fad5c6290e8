/// <summary>
/// A plain data holder of ten private fields, each behind a get and set pair with no checks, so any
/// value, null included, is stored as given.
/// </summary>
public class Shop
{

	private int num;
	private string name;
	private string explain;
	private string skill;
	private string tag;
	/// <summary>
	/// Price is kept as text, like explain, skill, tag and standard, so code that compares or adds
	/// prices must parse them first.
	/// </summary>
	private string price;
	private int level;
	private int type;
	private int category;
	private string standard;

	public int getNum() {
		return num;
	}

	public void setNum(int num) {
		this.num = num;
	}

	public string getName() {
		return name;
	}

	public void setName(string name) {
		this.name = name;
	}

	public string getExplain() {
		return explain;
	}

	public void setExplain(string explain) {
		this.explain = explain;
	}

	public string getSkill() {
		return skill;
	}

	public void setSkill(string skill) {
		this.skill = skill;
	}

	public string getTag() {
		return tag;
	}

	public void setTag(string tag) {
		this.tag = tag;
	}

	public string getPrice() {
		return price;
	}

	public void setPrice(string price) {
		this.price = price;
	}

	public int getLevel() {
		return level;
	}

	public void setLevel(int level) {
		this.level = level;
	}

	public int getType() {
		return type;
	}

	public void setType(int type) {
		this.type = type;
	}

	public int getCategory() {
		return category;
	}

	public void setCategory(int category) {
		this.category = category;
	}

	public string getStandard() {
		return standard;
	}

	public void setStandard(string standard) {
		this.standard = standard;
	}
}
