/// <summary>
/// Holds one idol's data as private fields behind paired get and set methods, with no validation
/// and no derived values: each setter overwrites its field and each getter returns it as stored.
/// The fields are an integer number, name and title strings, a rank, seven stats named A through G,
/// further integer attributes such as skill, face, sound, step, love, live and place, a combined
/// stat and a reward. Nothing links the fields, so a caller that changes one value must keep any
/// related values in step.
/// </summary>
public class Idols
{

	private int num;
	private string name;
	private int rank;
	private int statA;
	private int statB;
	private int statC;
	private int statD;
	private int statE;
	private int statF;
	private int statG;
	private int skill;
	private int face;
	private int sound;
	private int step;
	private int love;
	private int live;
	private int place;
	private string title;
	/// <summary>
	/// Stored, not computed: changing statA through statG leaves this value as it was until
	/// setAllStat is called.
	/// </summary>
	private int allStat;
	/// <summary>
	/// Starts at -1, while every other integer field starts at 0, so a new object reports -1 from
	/// getReward until setReward runs.
	/// </summary>
	private int reward = -1;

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

	public int getRank() {
		return rank;
	}

	public void setRank(int rank) {
		this.rank = rank;
	}

	public int getStatA() {
		return statA;
	}

	public void setStatA(int statA) {
		this.statA = statA;
	}

	public int getStatB() {
		return statB;
	}

	public void setStatB(int statB) {
		this.statB = statB;
	}

	public int getStatC() {
		return statC;
	}

	public void setStatC(int statC) {
		this.statC = statC;
	}

	public int getStatD() {
		return statD;
	}

	public void setStatD(int statD) {
		this.statD = statD;
	}

	public int getStatE() {
		return statE;
	}

	public void setStatE(int statE) {
		this.statE = statE;
	}

	public int getStatF() {
		return statF;
	}

	public void setStatF(int statF) {
		this.statF = statF;
	}

	public int getStatG() {
		return statG;
	}

	public void setStatG(int statG) {
		this.statG = statG;
	}

	public int getSkill() {
		return skill;
	}

	public void setSkill(int skill) {
		this.skill = skill;
	}

	public int getFace() {
		return face;
	}

	public void setFace(int face) {
		this.face = face;
	}

	public int getSound() {
		return sound;
	}

	public void setSound(int sound) {
		this.sound = sound;
	}

	public int getStep() {
		return step;
	}

	public void setStep(int step) {
		this.step = step;
	}

	public int getLove() {
		return love;
	}

	public void setLove(int love) {
		this.love = love;
	}

	public int getLive() {
		return live;
	}

	public void setLive(int live) {
		this.live = live;
	}

	public int getPlace() {
		return place;
	}

	public void setPlace(int place) {
		this.place = place;
	}

	public string getTitle() {
		return title;
	}

	public void setTitle(string title) {
		this.title = title;
	}

	public int getAllStat() {
		return allStat;
	}

	public void setAllStat(int allStat) {
		this.allStat = allStat;
	}

	public int getReward() {
		return reward;
	}

	public void setReward(int reward) {
		this.reward = reward;
	}


}
