#!/usr/bin/env bash
# Stand-in for SQL Server, which can't run here: MariaDB from Debian's packages.
# Installs it when it is missing, starts it when it isn't running, creates the database
# and the user of MSSQLConnectionString and loads src/ud_TestQuiz/ud_TestQuiz.sql.
# Running it again does no harm.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! dpkg -s mariadb-server >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
mariadb-admin ping >/dev/null 2>&1 || service mariadb start
mariadb <<'SQL'
CREATE DATABASE IF NOT EXISTS ud_testquiz CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'ud_testquiz'@'localhost' IDENTIFIED BY 'ud_testquiz';
GRANT ALL ON ud_testquiz.* TO 'ud_testquiz'@'localhost';
SQL
mariadb ud_testquiz < src/ud_TestQuiz/ud_TestQuiz.sql
