/*
 * Holds one question-and-answer pair with an avatar image for each side, as listed in the VIP
 * window's comment list.
 */
using System.Windows.Media;

namespace TorlaVex.AccountPay.Model;

public class CommentModel
{
    public string Question { get; set; }
    public string Answer { get; set; }

    public ImageSource QuestionImage { get; set; }
    public ImageSource AnswerImage { get; set; }
}
