/*
 * Picks moves for a computer player by scoring every available cell for every card in its hand
 * against the current board. Each candidate gets an offensive value, the number of neighbours the
 * card would capture weighted by 1.5, and a defensive value weighted by 1.1, and the highest of
 * all these values decides the card and cell. Card IDs already chosen are remembered so a card is
 * not picked twice, and choosePlayForUser applies the same scoring to one given card. The board
 * comes from BoardManager.instance, so it must have woken before a BotAI is constructed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BotAI {
    /// <summary>
    /// With these weights one capture (1.5) outranks a full defensive score (1 times 1.1).
    /// </summary>
    protected const float attackValue = 1.5f;
    protected const float defenseValue = 1.1f;
    protected BoardManager board;

    /// <summary>
    /// IDs of cards this bot has already chosen; such cards are skipped in later choices.
    /// </summary>
    protected List<int> playedCardsByBot;

    public BotAI() {
        board = BoardManager.instance;
        playedCardsByBot = new List<int>();
    }


    /// <summary>
    /// Ties go to the later candidate because of &lt;=, and since the best value starts at 0 even a
    /// zero-valued play is kept; the fallback to hand[0] and the first empty cell applies when no
    /// candidate was scored.
    /// </summary>
    public virtual void ChoosePlay(List<CardUI> hand, out CardData cdReturn, out Cell cellReturn) {
        Cell mejorPlay = null;
        CardUI mejorCard = null;
        float mejorPlayvalue = 0;
        cdReturn = null;
        cellReturn = null;

        float playValue = 0f;
        foreach (CardUI card in hand) {
            if (playedCardsByBot.Contains(card.getCardData().Id)) {
                continue;
            }
            for (int fil = 0; fil < board.rows; fil++) {
                for (int col = 0; col < board.columns; col++) {
                    if (board.GetCell(fil, col).IsAvailable()) {
                        playValue = CalculateOffensivePlayValue(board.GetCell(fil, col), card)*attackValue;
                        if (mejorPlayvalue <= playValue) {
                            mejorPlayvalue = playValue;
                            mejorPlay = board.GetCell(fil, col);
                            mejorCard = card;
                        }
                        playValue = CalculateDefensivePlayValue(board.GetCell(fil, col), card)*defenseValue;
                        if (mejorPlayvalue <= playValue) {
                            mejorPlayvalue = playValue;
                            mejorPlay = board.GetCell(fil, col);
                            mejorCard = card;
                        }
                    }
                }
            }
        }
        if (mejorPlay == null || ShouldMissPlay()) {
            mejorPlay = board.GetFirstEmptyCell();
            mejorCard = hand[0];
        }
        // The chosen card is removed from the caller's hand list and its Id recorded.
        hand.Remove(mejorCard);
        cdReturn = mejorCard.getCardData();
        playedCardsByBot.Add(cdReturn.Id);
        cellReturn = mejorPlay;

    }

    private bool ShouldMissPlay() {

        return false;
    }


    /// <summary>
    /// Strict &lt; means zero-scored cells never win, so with no capture or defensive score
    /// anywhere the first empty cell is returned.
    /// </summary>
    public Cell choosePlayForUser(CardUI cd) {
        Cell mejorPlay = null;
        float mejorPlayvalue = 0;
        float playValue = 0;
        for (int fil = 0; fil < board.rows; fil++) {
            for (int col = 0; col < board.columns; col++) {
                if (board.GetCell(fil, col).IsAvailable()) {
                    playValue = CalculateOffensivePlayValue(board.GetCell(fil, col), cd) * attackValue;
                    if (mejorPlayvalue < playValue) {
                        mejorPlayvalue = playValue;
                        mejorPlay = board.GetCell(fil, col);
                    }
                    playValue = CalculateDefensivePlayValue(board.GetCell(fil, col), cd) * defenseValue;
                    if (mejorPlayvalue < playValue) {
                        mejorPlayvalue = playValue;
                        mejorPlay = board.GetCell(fil, col);
                    }
                }
            }

        }
        if (mejorPlay == null) {
            mejorPlay = board.GetFirstEmptyCell();
        }
        return mejorPlay;
    }


    /// <summary>
    /// Reuses the board's capture rule through MatchTwoCells with the card's own values, since the
    /// card has no token on the board yet.
    /// </summary>
    protected int CalculateOffensivePlayValue(Cell c, CardUI card) {
        int retorno = 0;
        // Caso ataque.
        List<Cell> cells = board.getNeighbours(c);
        foreach (Cell cell in cells) {
            if (MatchTwoCells(card, c, cell)) {
                retorno++;
            }
        }
        return retorno;
    }

    /// <summary>
    /// Per side: score when the side beats the card's second-worst value and faces an empty cell,
    /// or when it is weak and faces a filled cell or the board edge. The two tests exclude each
    /// other, so retorno is at most 4 and the integer division gives 1 only when all four sides
    /// score, else 0.
    /// </summary>
    protected virtual int CalculateDefensivePlayValue(Cell c, CardUI card) {
        int retorno = 0;
        int worstValueOponent = GetSecondWorseValue(card);
        Cell cell;

        cell = board.getTopNeighbour(c);
        if (card.getTopAttack() > worstValueOponent && cell != null && cell.getPlayerToken() == null) {
            retorno++;
        }
        if (card.getTopAttack() <= worstValueOponent) {
            if ((cell != null && cell.getPlayerToken() != null) || cell == null) {
                retorno++;
            }
        }

        cell = board.getLeftNeighbour(c);
        if (card.getLeftAttack() > worstValueOponent && cell != null && cell.getPlayerToken() == null) {
            retorno++;
        }
        if (card.getLeftAttack() <= worstValueOponent) {
            if ((cell != null && cell.getPlayerToken() != null) || cell == null) {
                retorno++;
            }
        }

        cell = board.getBottomNeighbour(c);
        if (card.getBottomAttack() > worstValueOponent && cell != null && cell.getPlayerToken() == null) {
            retorno++;
        }
        if (card.getBottomAttack() <= worstValueOponent) {
            if ((cell != null && cell.getPlayerToken() != null) || cell == null) {
                retorno++;
            }
        }

        cell = board.getRightNeighbour(c);
        if (card.getRightAttack() > worstValueOponent && cell != null && cell.getPlayerToken() == null) {
            retorno++;
        }
        if (card.getRightAttack() <= worstValueOponent) {
            if ((cell != null && cell.getPlayerToken() != null) || cell == null) {
                retorno++;
            }
        }

        return retorno / 4;


    }



    /// <summary>
    /// Second smallest of the four sides: bottom 2, top 5, left 3, right 7 gives worst 2 and result
    /// 3. If two sides tie for worst the result equals that worst value, and sides above 9 are
    /// capped at 9.
    /// </summary>
    public int GetSecondWorseValue(CardUI c) {
        // Esta funcion me da el valor del segundo peor ataque de una carta, para que no me den logo

        int secondWorst = 9;
        int worst = 9;
        int worstIdx = 0;

        if (worst > c.getBottomAttack()) {
            worst = c.getBottomAttack();
            worstIdx = 0;
        }
        if (worst > c.getTopAttack()) {
            worst = c.getTopAttack();
            worstIdx = 1;
        }
        if (worst > c.getLeftAttack()) {
            worst = c.getLeftAttack();
            worstIdx = 2;
        }
        if (worst > c.getRightAttack()) {
            worst = c.getRightAttack();
            worstIdx = 3;
        }
        if (secondWorst > c.getBottomAttack() && worstIdx != 0) {
            secondWorst = c.getBottomAttack();
        }
        if (secondWorst > c.getTopAttack() && worstIdx != 1) {
            secondWorst = c.getTopAttack();
        }
        if (secondWorst > c.getLeftAttack() && worstIdx != 2) {
            secondWorst = c.getLeftAttack();
        }
        if (secondWorst > c.getRightAttack() && worstIdx != 3) {
            secondWorst = c.getRightAttack();
        }


        return secondWorst;
    }


    /// <summary>
    /// Same rule as BoardManager.MatchTwoCells, but the attacker's values and owner come from the
    /// card and its position from attackerCell.
    /// </summary>
    public bool MatchTwoCells(CardUI attacker, Cell attackerCell, Cell defender) {


        if (defender.getPlayerToken() == null || defender.getPlayerToken().isProtected) {
            return false;
        }



        if (defender.getPlayerToken().owner.Equals(attacker.GetOwner())) {
            return false;
        }

        if (attackerCell.row < defender.row) {
            return attacker.getTopAttack() > defender.getPlayerToken().getBottomAttack();
        } else if (attackerCell.row > defender.row) {
            return attacker.getBottomAttack() > defender.getPlayerToken().getTopAttack();
        } else if (attackerCell.column < defender.column) {
            return attacker.getRightAttack() > defender.getPlayerToken().getLeftAttack();
        } else if (attackerCell.column > defender.column) {
            return attacker.getLeftAttack() > defender.getPlayerToken().getRightAttack();
        }
        return true;
    }


}
