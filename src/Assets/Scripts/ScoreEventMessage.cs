/*
 * Event payload that carries a read-only score value, set once at construction.
 */
using LordeVo;

public class ScoreEventMessage : EventMessage {

    private int score;

    public ScoreEventMessage(int newScore) {
        this.score = newScore;
    }

    public int Score {
        get { return score; }
    }
}
