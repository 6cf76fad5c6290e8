/// <summary>
/// Holds three ints behind get and set methods; num has a setter only, so nothing outside can read
/// it back.
/// </summary>
public class Dogams
{

	private int num;
	private int face;
	private int reward;

	public void setNum(int num) {
		this.num = num;
	}

	public int getFace() {
		return face;
	}

	public void setFace(int face) {
		this.face = face;
	}

	public int getReward() {
		return reward;
	}

	public void setReward(int reward) {
		this.reward = reward;
	}
}
