/*
 * Runs a fixed sequence of four questions that pause the game. ShowQuestion hides every entry of
 * Questions, shows the one at CurrentQuestion and sets the time scale to zero. CheckAnswer scores
 * the answer to the current question, then advances and shows the next one. After the last
 * question it resumes time, and three seconds later it awards a twenty-point bonus, pauses and
 * ends the scenario through Playerpoints.
 */
using UnityEngine;

public class DialogueController : MonoBehaviour
{
    public GameObject[] Questions;
    public int CurrentQuestion;

    public void ShowQuestion()
    {
        for(int i = 0; i < Questions.Length; i ++)
        {
            Questions[i].SetActive(false);
        }
        // CurrentQuestion must be below Questions.Length; after the third answer it reaches 3, so
        // at least four entries are needed.
        Questions[CurrentQuestion].SetActive(true);
        Time.timeScale = 0;
    }

    public void HideAllQuestions()
    {
        for (int i = 0; i < Questions.Length; i++)
        {
            Questions[i].SetActive(false);
        }
    }

    /// <summary>
    /// i is the chosen answer. For questions 0 to 2, zero is the wrong answer and any other value
    /// counts as right, while question 3 reverses this. Each question gains or loses ten points,
    /// except question 2, which is worth four.
    /// </summary>
    public void CheckAnswer(int i)
    {
        //Για την ερώτηση για τον οδηγό και τη μάσκα
        if(CurrentQuestion == 0)
        {
            if(i == 0)//ΛΑΘΟΣ
            {
                GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(10, "ΛΑΘΟΣ! ΜΗΝ ΠΡΟΒΕΙΤΕ ΣΕ ΕΝΕΡΓΕΙΑ ΠΡΙΝ ΠΑΡΕΤΕ ΤΗ ΣΥΓΚΑΤΑΘΕΣΗ ΤΟΥ ΕΠΙΒΑΤΗ");
            }
            else
            {
                GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(10, "ΣΩΣΤΑ! ΝΑ ΠΑΙΡΝΕΤΕ ΤΗ ΣΥΓΚΑΤΑΘΕΣΗ ΤΟΥ ΕΠΙΒΑΤΗ ΠΡΩΤΑ ");
            }

            Questions[CurrentQuestion].SetActive(false);
            CurrentQuestion++;
            // ShowQuestion, called right after, sets the time scale back to zero, so play stays
            // paused between questions.
            Time.timeScale = 1;
            ShowQuestion();
        }
        //Για την ερώτηση για τον επιβάτη και τη ζώνη
        else if (CurrentQuestion == 1)
        {
            if(i == 0)//ΛΑΘΟΣ
            {
                GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(10, "ΛΑΘΟΣ! ΖΗΤΗΣΤΕ ΑΠΟ ΤΟΝ ΕΠΙΒΑΤΗ ΝΑ ΒΑΛΕΙ ΖΩΝΗ");
            }
            else
            {
                GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(10, "ΣΩΣΤΑ! ΠΡΕΠΕΙ ΠΑΝΤΑ ΝΑ ΖΗΤΑΤΕ ΝΑ ΒΑΖΟΥΝ ΟΙ ΕΠΙΒΑΤΕΣ ΖΩΝΗ");
            }
            Questions[CurrentQuestion].SetActive(false);
            CurrentQuestion++;
            Time.timeScale = 1;
            ShowQuestion();
        }
        //Για την ερώτηση για το κάπνισμα στο αμάξι
        else if (CurrentQuestion == 2)
        {
            if(i == 0)//ΛΑΘΟΣ
            {
                GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(4, "ΛΑΘΟΣ! ΑΠΑΓΟΡΕΥΕΤΑΙ ΤΟ ΚΑΠΝΙΣΜΑ ΣΤΟ ΤΑΞΙ");
            }
            else
            {
                GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(4, "ΣΩΣΤΑ! ");
            }
            Questions[CurrentQuestion].SetActive(false);
            CurrentQuestion++;
            Time.timeScale = 1;
            ShowQuestion();
        }
        //Για την ερώτηση για το ακόμα ανοικτό ταξίμετρο στην απόδειξη και την εγγύηση
        else if (CurrentQuestion == 3)
        {
            if(i == 0)
            {
                GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(10, "ΣΩΣΤΑ, ΛΕΤΕ ΠΑΝΤΑ ΣΤΟΝ ΠΕΛΑΤΗ ΤΟ ΚΟΣΤΟΣ ΚΑΙ ΤΟΥ ΚΟΒΕΤΕ ΑΠΟΔΕΙΞΗ");
            }
            else
            {
                GameObject.Find("_Events").GetComponent<Playerpoints>().RemovePoints(10, "ΛΑΘΟΣ! ΠΑΝΤΑ ΠΡΕΠΕΙ ΝΑ ΚΟΒΕΤΕ ΑΠΟΔΕΙΞΗ");
            }
            Questions[CurrentQuestion].SetActive(false);
            // Time is resumed before the Invoke because its three-second delay runs in scaled time
            // and would never elapse while paused; CurrentQuestion is not advanced here.
            Time.timeScale = 1;
            Invoke("DelayEndScenario", 3);
        }


    }

    public void DelayEndScenario()
    {
        Time.timeScale = 0;
        GameObject.Find("_Events").GetComponent<Playerpoints>().AddPoints(20, "ΟΛΟΚΛΗΡΩΣΗ ΣΤΟΧΟΥ ΣΕΝΑΡΙΟΥ");
        GameObject.Find("_Events").GetComponent<Playerpoints>().EndScenario();
    }

	// Use this for initialization
	void Start ()
    {
        CurrentQuestion = 0;
        HideAllQuestions();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
