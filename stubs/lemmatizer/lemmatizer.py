#!/usr/bin/env python3
"""Stand-in for the Latin lemmatizer web service that Amanuensis asks for the base form of a word.

It answers as that service's REST interface does: GET /process?model=...&data=<text> gives JSON
whose "result" holds the analysis of the text in CoNLL-U form, one token a line, the lemma in the
third column. The lemma is found with a small table of irregular forms and of Latin endings, not
with a trained model. Start: python3 stubs/lemmatizer/lemmatizer.py [port], port 8766 by default.
"""
import json
import re
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

IRREGULAR = {
    "est": "sum", "sunt": "sum", "esse": "sum", "fuit": "sum",
    "adiit": "adeo", "adire": "adeo", "adit": "adeo", "adeunt": "adeo",
    "legem": "lex", "legis": "lex", "lege": "lex", "leges": "lex", "legibus": "lex", "legum": "lex",
}

# Ending of an inflected form, ending of its lemma, part of speech; the longest ending that fits wins.
ENDINGS = [
    ("ionibus", "io", "NOUN"), ("ionum", "io", "NOUN"), ("iones", "io", "NOUN"), ("ionem", "io", "NOUN"),
    ("ionis", "io", "NOUN"), ("ioni", "io", "NOUN"), ("ione", "io", "NOUN"),
    ("tatibus", "tas", "NOUN"), ("tatum", "tas", "NOUN"), ("tates", "tas", "NOUN"), ("tatem", "tas", "NOUN"),
    ("tatis", "tas", "NOUN"), ("tati", "tas", "NOUN"), ("tate", "tas", "NOUN"),
    ("oribus", "or", "NOUN"), ("orem", "or", "NOUN"), ("oris", "or", "NOUN"), ("ores", "or", "NOUN"),
    ("ori", "or", "NOUN"), ("ore", "or", "NOUN"),
    ("edibus", "es", "NOUN"), ("edem", "es", "NOUN"), ("edis", "es", "NOUN"), ("edes", "es", "NOUN"),
    ("averunt", "o", "VERB"), ("abant", "o", "VERB"), ("abat", "o", "VERB"), ("avit", "o", "VERB"),
    ("atur", "o", "VERB"), ("are", "o", "VERB"), ("ant", "o", "VERB"), ("at", "o", "VERB"),
    ("erunt", "o", "VERB"), ("ebat", "o", "VERB"), ("unt", "o", "VERB"), ("ere", "o", "VERB"),
    ("arum", "a", "NOUN"), ("am", "a", "NOUN"), ("ae", "a", "NOUN"),
    ("orum", "us", "NOUN"), ("os", "us", "NOUN"), ("um", "um", "NOUN"), ("i", "us", "NOUN"), ("o", "us", "NOUN"),
]


def lemmatize(word):
    """The lemma and part of speech of one word."""
    lower = word.lower()
    if lower in IRREGULAR:
        return IRREGULAR[lower], "VERB" if IRREGULAR[lower] in ("sum", "adeo") else "NOUN"
    for ending, replacement, upos in ENDINGS:
        if lower.endswith(ending) and len(lower) > len(ending) + 1:
            return lower[: -len(ending)] + replacement, upos
    return lower, "X"


def conllu(text):
    """The text as one sentence in CoNLL-U, the form the service answers in."""
    tokens = re.findall(r"\w+|[^\w\s]", text)
    lines = ["# newdoc", "# newpar", "# sent_id = 1", "# text = " + text]
    for number, token in enumerate(tokens, 1):
        lemma, upos = lemmatize(token) if re.match(r"\w", token) else (token, "PUNCT")
        lines.append("\t".join([str(number), token, lemma, upos, "_", "_", "0" if number == 1 else "1", "root" if number == 1 else "dep", "_", "_"]))
    return "\n".join(lines) + "\n\n"


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        query = parse_qs(urlparse(self.path).query, keep_blank_values=True)
        answer = {"model": query.get("model", [""])[0], "result": conllu(query.get("data", [""])[0])}
        body = json.dumps(answer, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8766
    HTTPServer(("127.0.0.1", port), Handler).serve_forever()
